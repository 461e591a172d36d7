/*
 * Tests Persistencia.ModelBase inserts, updates, deletes, loads and retrieves through two private
 * models, mapped to tables PROD_M and COT_M. Each theory runs once for each engine name.
 * Motor.Abre sets Conexao to that engine and opens it, Motor.Tabela recreates the table, and
 * Dispose calls Motor.Fecha to dispose the connection and any SQLite file. The last test needs no
 * server: it reaches the non-public GetSQLCommand by reflection and checks the parameter types
 * built for SQL Server and Oracle.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Landix;
using System.Linq;
using System.Reflection;
using System.Threading;
using Persistencia;
using Xunit;

namespace Testes.Dados
{
    /// <summary>
    /// Persistencia.ModelBase through a model of the tests' own, on SQLite, PostgreSQL and Firebird.
    /// </summary>
    public class ModelBaseTests : IDisposable
    {
        /// <summary>
        /// Five mapped fields. The third AddField argument is true only for ID, the field the tests
        /// use to Load, Retrieve and Update.
        /// </summary>
        private class Produto : ModelBase
        {
            public int Id;
            public string Nome;
            public decimal Preco;
            public DateTime Cadastro;
            public byte[] Foto;

            public Produto(Fenvivik_DbConnection cn) : base(cn)
            {
                MappingTable = new MappingTable("PROD_M");
                MappingTable.AddField("ID", "Id", true, true);
                MappingTable.AddField("NOME", "Nome", false, true);
                MappingTable.AddField("PRECO", "Preco", false, true);
                MappingTable.AddField("CADASTRO", "Cadastro", false, true);
                MappingTable.AddField("FOTO", "Foto", false, true);
                // NOME is the field Update writes and Delete/LoadSemChave search by.
                MappingTable.Fields[1].IncField = true;
            }
        }

        /// <summary>
        /// The key is made of two fields, a decimal and a date, and no field is marked with
        /// IncField.
        /// </summary>
        private class Cotacao : ModelBase
        {
            public decimal Valor;
            public DateTime Dia;
            public string Nota;

            public Cotacao(Fenvivik_DbConnection cn) : base(cn)
            {
                MappingTable = new MappingTable("COT_M");
                MappingTable.AddField("VALOR", "Valor", true, true);
                MappingTable.AddField("DIA", "Dia", true, true);
                MappingTable.AddField("NOTA", "Nota", false, true);
            }
        }

        /// <summary>
        /// A fixed time in whole seconds, so the value read back can be compared for equality on
        /// every engine.
        /// </summary>
        private static readonly DateTime Quando = new DateTime(2024, 3, 5, 14, 7, 9);

        public void Dispose()
        {
            Motor.Fecha();
        }

        private static Fenvivik_DbConnection Abre(string motor)
        {
            Fenvivik_DbConnection cn = Motor.Abre(motor);
            // Dates are stored as INTEGER on SQLite and TIMESTAMP elsewhere. Binary data uses
            // BYTEA on PostgreSQL and BLOB on the others.
            string data = motor == "SQLITE" ? "INTEGER" : "TIMESTAMP";
            string blob = motor == "POSTGRESQL" ? "BYTEA" : "BLOB";
            Motor.Tabela(cn, "PROD_M", "ID INTEGER, NOME VARCHAR(30), PRECO NUMERIC(10,2), CADASTRO " + data + ", FOTO " + blob);
            return cn;
        }

        private static Produto Caneta(Fenvivik_DbConnection cn)
        {
            // The photo bytes include 255, so a byte above 127 must survive the round trip.
            Produto p = new Produto(cn) { Id = 7, Nome = "Caneta", Preco = 2.5m, Cadastro = Quando, Foto = new byte[] { 1, 2, 255 } };
            Assert.Equal(1, p.Insert());
            return p;
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void InsereComParametrosDeCadaTipo(string motor)
        {
            Fenvivik_DbConnection cn = Abre(motor);
            Assert.False(Caneta(cn).IsEmpty);
            // CADASTRO is wrapped in the connection's DateTimeUnixToDateTime fragment, so it reads
            // back as a date whatever the column type.
            Ldx_DbDataReader r = cn.SelectReader("SELECT ID, NOME, PRECO, " + cn.DateTimeUnixToDateTime("CADASTRO") + " AS CADASTRO, FOTO FROM PROD_M");
            Assert.Equal(7, r.FieldByName("ID").AsInteger);
            Assert.Equal("Caneta", r.FieldByName("NOME").AsString);
            Assert.Equal(2.5m, r.FieldByName("PRECO").AsDecimal);
            Assert.Equal(Quando, r.FieldByName("CADASTRO").AsDateTime);
            Assert.Equal(new byte[] { 1, 2, 255 }, (byte[])r.FieldByName("FOTO").AsObject);
            r.Close();
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void AtualizaOsCamposMarcadosPelaChave(string motor)
        {
            Fenvivik_DbConnection cn = Abre(motor);
            Produto p = Caneta(cn);
            p.Nome = "Caneta azul";
            p.Preco = 9m;
            Assert.Equal(1, p.Update());
            Produto lido = new Produto(cn) { Id = 7 };
            Assert.True(lido.Load());
            Assert.Equal("Caneta azul", lido.Nome);
            // Preco stays 2.5 although it was set to 9: Update wrote only NOME.
            Assert.Equal(2.5m, lido.Preco);
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void ExcluiPelosCamposMarcados(string motor)
        {
            Fenvivik_DbConnection cn = Abre(motor);
            Caneta(cn);
            Produto outro = new Produto(cn) { Nome = "Lapis" };
            // No row has NOME "Lapis", so Delete returns 0 and the Caneta row stays.
            Assert.Equal(0, outro.Delete());
            Produto p = new Produto(cn) { Nome = "Caneta" };
            Assert.Equal(1, p.Delete());
            Assert.True(p.IsEmpty);
            // Select returns false when the query finds no rows.
            Assert.False(cn.Select("SELECT ID FROM PROD_M"));
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void CarregaPelaChaveESemChave(string motor)
        {
            Fenvivik_DbConnection cn = Abre(motor);
            Caneta(cn);
            Produto p = new Produto(cn) { Id = 7 };
            Assert.True(p.Load());
            Assert.False(p.IsEmpty);
            Assert.Equal("Caneta", p.Nome);
            Assert.Equal(2.5m, p.Preco);
            Assert.Equal(Quando, p.Cadastro);
            Assert.Equal(new byte[] { 1, 2, 255 }, p.Foto);
            Produto semChave = new Produto(cn) { Nome = "Caneta" };
            // LoadSemChave finds the row by NOME and fills in the key, so Id comes back as 7.
            Assert.True(semChave.LoadSemChave());
            Assert.Equal(7, semChave.Id);
            Produto nenhum = new Produto(cn) { Id = 8 };
            Assert.False(nenhum.Load());
            // With no matching row, Load returns false and the model reports IsEmpty.
            Assert.True(nenhum.IsEmpty);
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void RecuperaPelaChaveETodosComFiltroEOrdem(string motor)
        {
            Fenvivik_DbConnection cn = Abre(motor);
            Caneta(cn);
            // The two extra rows have empty photos; only ID, name and price matter below.
            new Produto(cn) { Id = 8, Nome = "Lapis", Preco = 1m, Cadastro = Quando, Foto = new byte[0] }.Insert();
            new Produto(cn) { Id = 9, Nome = "Borracha", Preco = 3m, Cadastro = Quando, Foto = new byte[0] }.Insert();
            Fenvivik_DbDataTable uma = new Produto(cn) { Id = 8 }.Retrieve();
            Assert.Equal(1, uma.RecordCount);
            Assert.Equal("Lapis", uma.FieldByName("NOME").AsString);
            Assert.Equal(Quando, uma.FieldByName("CADASTRO").AsDateTime);
            Fenvivik_DbDataTable todas = new Produto(cn).RetrieveALL();
            Assert.Equal(3, todas.RecordCount);
            // The filter PRECO > 1 keeps Caneta (2.5) and Borracha (3) and drops Lapis (1).
            // Ordering by NOME puts Borracha first, and only the two listed columns come back.
            Fenvivik_DbDataTable filtradas = new Produto(cn).RetrieveALL("ID, NOME", "WHERE PRECO > 1", "ORDER BY NOME");
            Assert.Equal(2, filtradas.RecordCount);
            Assert.Equal("Borracha", filtradas.FieldByName("NOME").AsString);
            Assert.Equal(2, filtradas.DataSource.Columns.Count);
        }

        [Theory]
        [InlineData("SQLITE")]
        [InlineData("POSTGRESQL")]
        [InlineData("FIREBIRD")]
        public void CarregaPorChaveDecimalEData(string motor)
        {
            Fenvivik_DbConnection cn = Motor.Abre(motor);
            Motor.Tabela(cn, "COT_M", "VALOR NUMERIC(10,2), DIA " + (motor == "SQLITE" ? "INTEGER" : "TIMESTAMP") + ", NOTA VARCHAR(20)");
            Assert.Equal(1, new Cotacao(cn) { Valor = 5.25m, Dia = Quando, Nota = "alta" }.Insert());
            CultureInfo antes = Thread.CurrentThread.CurrentCulture;
            // The key goes into the WHERE as a literal: a decimal comma must not reach the SQL.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                Cotacao c = new Cotacao(cn) { Valor = 5.25m, Dia = Quando };
                Assert.True(c.Load());
                Assert.Equal("alta", c.Nota);
                // The same value one day later matches nothing, so the date really takes part in
                // the key.
                Assert.False(new Cotacao(cn) { Valor = 5.25m, Dia = Quando.AddDays(1) }.Load());
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = antes;
            }
        }

        [Fact]
        public void TextoLongoVaiComoTextoGrandeNoSqlServerENoOracle()
        {
            // No server: only the command is built (GetSQLCommand), not run.
            MethodInfo monta = typeof(ModelBase).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic)
                .First(m => m.Name == "GetSQLCommand" && m.GetParameters()[0].ParameterType.IsEnum);
            object insert = Enum.Parse(monta.GetParameters()[0].ParameterType, "INSERT");
            Conexao._banco = Fenvivik_Enum.BANCO.SQL_SERVER;
            Conexao.Connection = null;
            // 4001 characters, one more than 4000, give a Text parameter, while a short string
            // stays VarChar.
            SqlCommand sql = (SqlCommand)monta.Invoke(new Cotacao(Conexao.Connection) { Nota = new string('x', 4001) }, new[] { insert });
            Assert.Equal(SqlDbType.Text, sql.Parameters["NOTA"].SqlDbType);
            Assert.Equal(SqlDbType.VarChar, ((SqlCommand)monta.Invoke(new Cotacao(Conexao.Connection) { Nota = "curta" }, new[] { insert })).Parameters["NOTA"].SqlDbType);
            Conexao._banco = Fenvivik_Enum.BANCO.ORACLE;
            Conexao.Connection = null;
            DbParameter ora = ((DbCommand)monta.Invoke(new Cotacao(Conexao.Connection) { Nota = new string('x', 4001) }, new[] { insert })).Parameters["NOTA"];
            // The Oracle parameter type is read by reflection through its OracleType property. A
            // long string must come out as Clob.
            Assert.Equal("Clob", ora.GetType().GetProperty("OracleType").GetValue(ora, null).ToString());
            Conexao.Connection = null;
            // Clearing the connection and going back to SQLite keeps these settings out of later
            // tests.
            Conexao._banco = Fenvivik_Enum.BANCO.SQLITE;
        }
    }
}
