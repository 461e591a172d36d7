/*
 * Runs the same data-layer jobs against each engine named in InlineData, on a connection opened
 * through Motor.Abre and checked through the connection's own methods. The jobs are open and
 * close, statements whose parser tokens are swapped per engine, typed readers, cursor tables with
 * Compute, and stored routines with output parameters. They also cover two transaction styles,
 * schema probes and engine-specific SQL fragments. Each test builds its tables with Motor.Tabela
 * or plain DDL, and xUnit calls Dispose after every test case, so each InlineData row ends with
 * Motor.Fecha.
 */
using System;
using System.Landix;
using Persistencia;
using Xunit;

namespace Testes.Dados
{
    /// <summary>
    /// The jobs of the data layer on SQLite and on the PostgreSQL and Firebird servers of testes.sh.
    /// </summary>
    public class MotoresTests : IDisposable
    {
        /// <summary>
        /// xUnit disposes the instance after each test case, even one whose assertion failed, so
        /// Motor.Fecha runs once per InlineData row.
        /// </summary>
        public void Dispose()
        {
            Motor.Fecha();
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void AbreFechaEDescarta(string motor)
        {
            // Motor.Abre hands back a connection that is already open, which the first assertion
            // relies on.
            Fenvivik_DbConnection cn = Motor.Abre(motor);
            Assert.True(cn.IsOpen);
            // Close and Open report success as a bool; the pair checks that a closed connection
            // can be opened again.
            Assert.True(cn.Close());
            Assert.False(cn.IsOpen);
            Assert.True(cn.Open());
            // Dispose is called twice: a second call on an already disposed connection must not
            // throw.
            cn.Dispose();
            cn.Dispose();
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void ExecuteTrocaOsTokensDoParser(string motor)
        {
            Fenvivik_DbConnection cn = Motor.Abre(motor);
            Motor.Tabela(cn, "EXEC_T", "ID INTEGER, NOME VARCHAR(20)");
            // A DDL statement such as CREATE INDEX affects no rows, so Execute returns 0; the
            // UPDATE below returns the 1 row it changed.
            Assert.Equal(0, cn.Execute("CREATE INDEX IX_EXEC_T ON EXEC_T (ID)"));
            cn.Execute("INSERT INTO EXEC_T VALUES (1, 'Ana')");
            // %$CONCAT% is not SQL on any engine; Execute must replace it with the engine's
            // concatenation operator, turning 'Ana' into 'Ana Maria', which the next Select finds.
            Assert.Equal(1, cn.Execute("UPDATE EXEC_T SET NOME = NOME %$CONCAT% ' Maria' WHERE ID = 1"));
            // Select answers whether the query produced a row; ID = 2 was never inserted, hence
            // false below.
            Assert.True(cn.Select("SELECT ID FROM EXEC_T WHERE NOME = 'Ana Maria'"));
            Assert.False(cn.Select("SELECT ID FROM EXEC_T WHERE ID = 2"));
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void SelectReaderLeCamposTipados(string motor)
        {
            Fenvivik_DbConnection cn = Motor.Abre(motor);
            // SQLite keeps dates in an INTEGER column, since DateTimeToDateTimeUnix yields
            // STRFTIME('%s', ...) there, a count of seconds; the other engines take a TIMESTAMP
            // literal.
            string tipoData = motor == "SQLITE" ? "INTEGER" : "TIMESTAMP";
            Motor.Tabela(cn, "LEITOR_T", "ID INTEGER, NOME VARCHAR(20), VALOR NUMERIC(10,2), DT " + tipoData + ", ATIVO INTEGER");
            DateTime quando = new DateTime(2024, 3, 5, 14, 7, 9);
            // The date literal comes from the connection, so the same INSERT text works on each
            // engine.
            cn.Execute("INSERT INTO LEITOR_T VALUES (7, 'Caneta', 12.5, " + cn.DateTimeToDateTimeUnix(quando) + ", 1)");
            // DT is read back through DateTimeUnixToDateTime so that SQLite's seconds become a
            // date again before AsDateTime reads it.
            Ldx_DbDataReader leitor = cn.SelectReader("SELECT ID, NOME, VALOR, " + cn.DateTimeUnixToDateTime("DT") + " AS DT, ATIVO FROM LEITOR_T");
            // The reader is already on its first row: fields are read without a Next call, and
            // Next then returns false because only one row exists.
            Assert.False(leitor.IsEmpty);
            Assert.Equal(7, leitor.FieldByName("ID").AsInteger);
            Assert.Equal("Caneta", leitor.FieldByName("NOME").AsString);
            Assert.Equal(12.5m, leitor.FieldByName("VALOR").AsDecimal);
            // The round trip must keep the full time 14:07:09, not just the date.
            Assert.Equal(quando, leitor.FieldByName("DT").AsDateTime);
            // ATIVO holds the integer 1, which AsBoolean reads as true.
            Assert.True(leitor.FieldByName("ATIVO").AsBoolean);
            Assert.False(leitor.Next());
            leitor.Close();
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void SelectTablePercorreECalcula(string motor)
        {
            Fenvivik_DbConnection cn = Motor.Abre(motor);
            Motor.Tabela(cn, "TAB_T", "ID INTEGER, NOME VARCHAR(20), VALOR NUMERIC(10,2)");
            cn.Execute("INSERT INTO TAB_T VALUES (1, 'Ana', 10)");
            cn.Execute("INSERT INTO TAB_T VALUES (2, 'Bia', 20.5)");
            cn.Execute("INSERT INTO TAB_T VALUES (3, 'Caio', 30)");
            // SelectTable loads all three rows and leaves the cursor on the first, Ana.
            Fenvivik_DbDataTable tabela = cn.SelectTable("SELECT ID, NOME, VALOR FROM TAB_T ORDER BY ID", "TAB_T");
            Assert.Equal(3, tabela.RecordCount);
            Assert.Equal("Ana", tabela.FieldByName("NOME").AsString);
            // Cursor walk: Next goes to Bia, Last to Caio (ID 3), Next past the last row returns
            // false, and Prior goes back to Bia with 20.5.
            Assert.True(tabela.Next());
            Assert.True(tabela.Last());
            Assert.Equal(3, tabela.FieldByName("ID").AsInteger);
            Assert.False(tabela.Next());
            Assert.True(tabela.Prior());
            Assert.Equal(20.5m, tabela.FieldByName("VALOR").AsDecimal);
            // Compute takes an aggregate and a row filter: 10 + 20.5 + 30 = 60.5, and with ID > 1
            // only 20.5 + 30 = 50.5.
            Assert.Equal(60.5m, Convert.ToDecimal(tabela.Compute("SUM(VALOR)", "")));
            Assert.Equal(50.5m, Convert.ToDecimal(tabela.Compute("SUM(VALOR)", "ID > 1")));
            tabela.Dispose();
        }

        /// <summary>
        /// PostgreSQL returns the output through an OUT argument of a function, Firebird through
        /// the RETURNS list of a procedure; ExecuteProcedure must call either shape with the same
        /// parameter arrays.
        /// </summary>
        [Theory]
        [InlineData("POSTGRESQL", "CREATE FUNCTION SOMA_P(A INTEGER, B INTEGER, OUT TOTAL INTEGER) AS $$ SELECT A + B $$ LANGUAGE SQL")]
        [InlineData("FIREBIRD", "CREATE PROCEDURE SOMA_P (A INTEGER, B INTEGER) RETURNS (TOTAL INTEGER) AS BEGIN TOTAL = A + B; END")]
        public void ExecuteProcedureDevolveASaida(string motor, string criacao)
        {
            Fenvivik_DbConnection cn = Motor.Abre(motor);
            cn.Execute(criacao);
            // Parameters carry lower-case names and CLR types; entrada also carries the values,
            // saida only names and types.
            Fenvivik_DbConnection.Parametro[] entrada =
            {
                new Fenvivik_DbConnection.Parametro { nome = "a", tipo = typeof(int), valor = 2 },
                new Fenvivik_DbConnection.Parametro { nome = "b", tipo = typeof(int), valor = 40 }
            };
            Fenvivik_DbConnection.Parametro[] saida = { new Fenvivik_DbConnection.Parametro { nome = "total", tipo = typeof(int) } };
            // The first element of the result belongs to the one output parameter, total: 2 + 40 =
            // 42.
            object[] valores = cn.ExecuteProcedure("SOMA_P", entrada, saida);
            Assert.Equal(42, Convert.ToInt32(valores[0]));
        }

        /// <summary>
        /// PostgreSQL only: the TIMESTAMP argument must go in with its time of day, 23:59:01 on a
        /// leap day; a date alone would come back as midnight and fail the equality.
        /// </summary>
        [Fact]
        public void ExecuteProcedureNoPostgreSqlMantemAHoraDaData()
        {
            Fenvivik_DbConnection cn = Motor.Abre("POSTGRESQL");
            // CREATE OR REPLACE lets the function be created again on a server where an earlier
            // run left it.
            cn.Execute("CREATE OR REPLACE FUNCTION HORA_P(D TIMESTAMP, OUT R TIMESTAMP) AS $$ SELECT D $$ LANGUAGE SQL");
            DateTime data = new DateTime(2024, 2, 29, 23, 59, 1);
            Fenvivik_DbConnection.Parametro[] entrada = { new Fenvivik_DbConnection.Parametro { nome = "d", tipo = typeof(DateTime), valor = data } };
            Fenvivik_DbConnection.Parametro[] saida = { new Fenvivik_DbConnection.Parametro { nome = "r", tipo = typeof(DateTime) } };
            Assert.Equal(data, Convert.ToDateTime(cn.ExecuteProcedure("HORA_P", entrada, saida)[0]));
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void TransacoesDaConexaoEDoChamador(string motor)
        {
            Fenvivik_DbConnection cn = Motor.Abre(motor);
            Motor.Tabela(cn, "TRANS_T", "ID INTEGER");
            // StartInicaTransaction opens a transaction held by the connection itself, so
            // InTransaction turns true and plain Execute calls run inside it.
            cn.StartInicaTransaction();
            Assert.True(cn.InTransaction);
            cn.Execute("INSERT INTO TRANS_T VALUES (1)");
            // Rollback undoes the insert of 1 and ends the transaction, so the table is empty and
            // Select returns false.
            cn.Rollback();
            Assert.False(cn.InTransaction);
            Assert.False(cn.Select("SELECT ID FROM TRANS_T"));
            cn.StartInicaTransaction();
            cn.Execute("INSERT INTO TRANS_T VALUES (2)");
            // Commit keeps row 2 and ends the connection's transaction.
            cn.Commit();
            Assert.True(cn.Select("SELECT ID FROM TRANS_T WHERE ID = 2"));

            // StartTransaction hands the transaction to the caller instead: the connection does
            // not count as in a transaction, each statement must be given trans, and the caller
            // commits it.
            System.Data.Common.DbTransaction trans = cn.StartTransaction();
            Assert.False(cn.InTransaction);
            cn.Execute("INSERT INTO TRANS_T VALUES (3)", trans);
            trans.Commit();
            Assert.True(cn.Select("SELECT ID FROM TRANS_T WHERE ID = 3"));
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void VerificaOEsquema(string motor)
        {
            Fenvivik_DbConnection cn = Motor.Abre(motor);
            Motor.Tabela(cn, "ESQ_PAI", "ID INTEGER NOT NULL PRIMARY KEY, NOME VARCHAR(20)");
            // ESQ_FILHO has no primary key and references ESQ_PAI, which gives each probe below
            // one true and one false case.
            Motor.Tabela(cn, "ESQ_FILHO", "ID INTEGER NOT NULL, PAI INTEGER REFERENCES ESQ_PAI (ID)");
            cn.Execute("CREATE INDEX IX_ESQ_FILHO ON ESQ_FILHO (PAI)");
            cn.Execute("CREATE VIEW V_ESQ_PAI AS SELECT ID FROM ESQ_PAI");
            Assert.True(cn.ExistTable("ESQ_PAI"));
            Assert.False(cn.ExistTable("ESQ_NADA"));
            Assert.True(cn.ExistView("V_ESQ_PAI"));
            Assert.True(cn.ExistIndex("IX_ESQ_FILHO"));
            Assert.False(cn.ExistIndex("IX_NADA"));
            Assert.True(cn.ExisteField("ESQ_PAI", "NOME"));
            // ExisteField looks only at the named table: PAI is a column of ESQ_FILHO, not of
            // ESQ_PAI.
            Assert.False(cn.ExisteField("ESQ_PAI", "PAI"));
            Assert.True(cn.ExistPrimaryKey("ESQ_PAI"));
            Assert.False(cn.ExistPrimaryKey("ESQ_FILHO"));
            // ExistForeignKey takes the referencing table first; the swapped pair is false.
            Assert.True(cn.ExistForeignKey("ESQ_FILHO", "ESQ_PAI"));
            Assert.False(cn.ExistForeignKey("ESQ_PAI", "ESQ_FILHO"));
            Fenvivik_DbDataTable tabelas = cn.ListaTodasTabelas();
            // Both cases are searched because the engines report unquoted names in upper or lower
            // case; PostgreSQL folds them to lower case.
            Assert.True(tabelas.Search("NOME = 'ESQ_FILHO'") || tabelas.Search("NOME = 'esq_filho'"));
            tabelas.Dispose();
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void FragmentosDeSqlDoMotor(string motor)
        {
            Fenvivik_DbConnection cn = Motor.Abre(motor);
            string tipoData = motor == "SQLITE" ? "INTEGER" : "TIMESTAMP";
            Motor.Tabela(cn, "FRAG_T", "NOME VARCHAR(20), DT " + tipoData);
            // The stored moment is 5 March 2024 14:07:09; the expected values below are derived
            // from it.
            cn.Execute("INSERT INTO FRAG_T VALUES ('Ana', " + cn.DateTimeToDateTimeUnix(new DateTime(2024, 3, 5, 14, 7, 9)) + ")");
            // hoje comes from the connection's GetDateTimeNow, not from the test machine's clock,
            // to match the SQL date functions below.
            DateTime hoje = cn.GetDateTimeNow().Date;
            // One query gathers the fragments the connection builds, each aliased for FieldByName:
            // display forms, add-days with an int or a string count, decimals from a decimal or a
            // comma string, concatenation, and today or now with day offsets.
            Ldx_DbDataReader r = cn.SelectReader("SELECT " +
                cn.DateTimeUnixToDateTimePadrao("DT") + " AS DH, " + cn.DateTimeUnixToDatePadrao("DT") + " AS D, " +
                cn.DateTimeUnixToTimePadrao("DT") + " AS H, " + cn.DateTimeUnixToDate("DT") + " AS SODATA, " +
                cn.DateTimeUnixToDateTimeAddDias("DT", 2) + " AS MAIS2, " + cn.DateTimeUnixToDateTimeAddDias("DT", "-1") + " AS MENOS1, " +
                cn.DecimalToPadrao(1234.5m) + " AS V, " + cn.DecimalToPadrao("0,25") + " AS V2, " +
                "NOME " + cn.ConcatenaCampos() + " '!' AS C, " +
                cn.DateTimeUnixToDate(cn.DateNowDataBase()) + " AS HOJE, " + cn.DateTimeUnixToDate(cn.DateNowDataBase(1)) + " AS AMANHA, " +
                cn.DateTimeUnixToDate(cn.DateTimeNowDataBase()) + " AS AGORA, " + cn.DateTimeUnixToDate(cn.DateTimeNowDataBase(-1)) + " AS ONTEM " +
                "FROM FRAG_T");
            if (motor == "FIREBIRD")
            {
                // Firebird's display forms are typed casts (TIMESTAMP, DATE, HH:MM text).
                Assert.Equal(new DateTime(2024, 3, 5, 14, 7, 9), r.FieldByName("DH").AsDateTime);
                Assert.Equal(new DateTime(2024, 3, 5), r.FieldByName("D").AsDateTime);
            }
            else
            {
                // On SQLite and PostgreSQL the display forms are day/month/year text; Trim
                // tolerates padding around it.
                Assert.Equal("05/03/2024 14:07:09", r.FieldByName("DH").AsString.Trim());
                Assert.Equal("05/03/2024", r.FieldByName("D").AsString.Trim());
            }
            // The time form keeps hours and minutes only, dropping the 09 seconds.
            Assert.Equal("14:07", r.FieldByName("H").AsString.Trim());
            Assert.Equal(new DateTime(2024, 3, 5), r.FieldByName("SODATA").AsDateTime);
            // Adding days keeps the time: +2 gives 7 March 14:07:09, and the string "-1" gives 4
            // March.
            Assert.Equal(new DateTime(2024, 3, 7, 14, 7, 9), r.FieldByName("MAIS2").AsDateTime);
            Assert.Equal(new DateTime(2024, 3, 4, 14, 7, 9), r.FieldByName("MENOS1").AsDateTime);
            Assert.Equal(1234.5m, r.FieldByName("V").AsDecimal);
            // The string "0,25", written with a decimal comma, comes back as 0.25.
            Assert.Equal(0.25m, r.FieldByName("V2").AsDecimal);
            Assert.Equal("Ana!", r.FieldByName("C").AsString);
            // The offsets 1 and -1 shift by whole days, and DateTimeUnixToDate strips the time, so
            // today, tomorrow, now and yesterday compare as dates against hoje.
            Assert.Equal(hoje, r.FieldByName("HOJE").AsDateTime);
            Assert.Equal(hoje.AddDays(1), r.FieldByName("AMANHA").AsDateTime);
            Assert.Equal(hoje, r.FieldByName("AGORA").AsDateTime);
            Assert.Equal(hoje.AddDays(-1), r.FieldByName("ONTEM").AsDateTime);
            r.Close();
        }
    }
}
