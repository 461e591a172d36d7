/*
 * Exercises the cursor of Fenvivik_DbDataTable on a SQLite connection, and the dump of tables to
 * an SQL script file that a second connection then replays. Clientes creates and loads the
 * four-row CLIENTE table that several tests start from. Searches, filters, edits and Compute calls
 * then move the cursor, and Position and the current row are checked after each step. Two tests
 * switch the thread culture and restore it in finally, showing that script decimals and date
 * literals keep fixed formats. Each instance gets its own temporary script path, deleted in
 * Dispose after Motor.Fecha.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Landix;
using System.Threading;
using Xunit;

namespace Testes.Dados
{
    /// <summary>
    /// The cursor of Fenvivik_DbDataTable and the SQLite script dump, on SQLite.
    /// </summary>
    public class TabelaTests : IDisposable
    {
        /// <summary>
        /// A new GUID per test instance keeps tests from sharing a script file.
        /// </summary>
        private readonly string _script = Path.Combine(Path.GetTempPath(), "script_" + Guid.NewGuid().ToString("N") + ".sql");

        public void Dispose()
        {
            Motor.Fecha();
            // File.Delete does not throw when the file was never written, so tests that make no
            // script need no check.
            File.Delete(_script);
        }

        private static Fenvivik_DbDataTable Clientes(Fenvivik_DbConnection cn)
        {
            cn.Execute("CREATE TABLE CLIENTE (ID INTEGER, NOME VARCHAR(20), CIDADE VARCHAR(20))");
            cn.Execute("INSERT INTO CLIENTE VALUES (1, 'Caio', 'Rio')");
            cn.Execute("INSERT INTO CLIENTE VALUES (2, 'Ana', 'Lins')");
            cn.Execute("INSERT INTO CLIENTE VALUES (3, 'Bia', 'Rio')");
            cn.Execute("INSERT INTO CLIENTE VALUES (4, 'Davi', 'Rio')");
            // Rows in ID order: 1 Caio Rio, 2 Ana Lins, 3 Bia Rio, 4 Davi Rio; the cursor tests
            // depend on these values.
            return cn.SelectTable("SELECT * FROM CLIENTE ORDER BY ID", "CLIENTE");
        }

        [Fact]
        public void LocateESearchCaemNaLinhaCertaDepoisDeOrdenar()
        {
            Fenvivik_DbDataTable tabela = Clientes(Motor.Abre("SQLITE"));
            // Sorted by NOME descending the order is Davi, Caio, Bia, Ana, so Locate must report
            // Ana's place in the sorted view, 3 counting from 0, not her load order.
            tabela.Sort("NOME DESC");
            Assert.True(tabela.Locate("NOME = 'Ana'"));
            Assert.Equal(3, tabela.Position);
            Assert.Equal(2, tabela.FieldByName("ID").AsInteger);
            // Search takes a filter and a sort: Rio rows by ID are Caio (1), Bia (3), Davi (4);
            // SearchNext walks them, returns false past Davi, and SearchPrior steps back to Bia.
            Assert.True(tabela.Search("CIDADE = 'Rio'", "ID"));
            Assert.Equal("Caio", tabela.FieldByName("NOME").AsString);
            Assert.True(tabela.SearchNext());
            Assert.Equal("Bia", tabela.FieldByName("NOME").AsString);
            Assert.True(tabela.SearchNext());
            Assert.False(tabela.SearchNext());
            Assert.True(tabela.SearchPrior());
            Assert.Equal("Bia", tabela.FieldByName("NOME").AsString);
            Assert.False(tabela.Locate("NOME = 'Zeca'"));
        }

        [Fact]
        public void ComputeEntreSearchESearchNextNaoPerdeABusca()
        {
            Fenvivik_DbDataTable tabela = Clientes(Motor.Abre("SQLITE"));
            // Filtered to Rio the view is Caio, Bia, Davi in ID order; the search for ID > 1 lands
            // on Bia.
            tabela.Filter("CIDADE = 'Rio'");
            Assert.True(tabela.Search("ID > 1"));
            // Compute counts only the filtered rows, 3 of 4, and must not reset the search:
            // SearchNext still moves on to Davi at position 2.
            Assert.Equal(3, Convert.ToInt32(tabela.Compute("COUNT(ID)", "")));
            Assert.True(tabela.SearchNext());
            Assert.Equal(2, tabela.Position);
            Assert.Equal("Davi", tabela.FieldByName("NOME").AsString);
        }

        [Fact]
        public void FiltraIncluiAlteraEExcluiLinhas()
        {
            Fenvivik_DbDataTable tabela = Clientes(Motor.Abre("SQLITE"));
            tabela.Filter("CIDADE = 'Rio'");
            Assert.Equal(3, tabela.RecordCount);
            Assert.True(tabela.Locate("NOME = 'Davi'"));
            // Position counts within the filtered view: Davi is third of the three Rio rows.
            Assert.Equal(2, tabela.Position);
            // An empty filter shows all rows again before the edits.
            tabela.Filter("");

            // Append opens a new row and Post stores it, raising RecordCount from 4 to 5.
            Assert.True(tabela.Append());
            tabela.FieldByName("ID").AsObject = 5L;
            tabela.FieldByName("NOME").AsString = "Eva";
            tabela.FieldByName("CIDADE").AsString = "Lins";
            Assert.True(tabela.Post());
            Assert.Equal(5, tabela.RecordCount);

            Assert.True(tabela.First());
            Assert.True(tabela.Edit());
            tabela.FieldByName("NOME").AsString = "Caio Cesar";
            tabela.Post();
            // DataSource exposes the underlying rows; exactly one carries the edited name after
            // Post.
            Assert.Single(tabela.DataSource.Select("NOME = 'Caio Cesar'"));
            // Delete removes the current row, leaving 4; the Lins rows are then Ana and Eva, 2.
            Assert.True(tabela.Delete());
            Assert.Equal(4, tabela.RecordCount);
            Assert.Equal(2, Convert.ToInt32(tabela.Compute("COUNT(ID)", "CIDADE = 'Lins'")));
        }

        [Fact]
        public void ExtraiTabelasParaScriptEExecutaNoutroBanco()
        {
            Fenvivik_DbConnection cn = Motor.Abre("SQLITE");
            Clientes(cn).Dispose();
            cn.Execute("CREATE INDEX IX_CLIENTE ON CLIENTE (NOME)");
            cn.Execute("CREATE TABLE CIDADE (NOME VARCHAR(20))");
            cn.Execute("INSERT INTO CIDADE VALUES ('Rio d''Ouro')");
            // CIDADE's value holds a quote, which the dump must write doubled so that the INSERT
            // stays valid SQL.
            Assert.True(cn.ExtrairTabela("CIDADE", _script, true));
            Assert.Contains("INSERT INTO CIDADE( NOME )  VALUES ( 'Rio d''Ouro' );", File.ReadAllText(_script));
            // The list dump and the all-tables dump below must leave scripts of the same length;
            // only lengths are compared.
            Assert.True(cn.ExtrairTabelas(new List<string> { "CLIENTE" }, _script, false));
            string completo = File.ReadAllText(_script);
            Assert.True(cn.ExtrairTabelas(_script, true));
            Assert.Equal(completo.Length, File.ReadAllText(_script).Length);

            Fenvivik_DbConnection novo = Motor.Abre("SQLITE");
            // Replaying the script on a fresh connection must recreate the index, the quoted value
            // and all four CLIENTE rows.
            Assert.True(novo.ExecutarScript(_script));
            Assert.True(novo.ExistIndex("IX_CLIENTE"));
            Assert.True(novo.Select("SELECT NOME FROM CIDADE WHERE NOME = 'Rio d''Ouro'"));
            Assert.Equal(4, novo.SelectTable("SELECT * FROM CLIENTE").RecordCount);
            // A missing script file makes ExecutarScript return false.
            Assert.False(novo.ExecutarScript(_script + ".nada"));
        }

        [Fact]
        public void ScriptDeDecimaisRefeitoSobPtBrDaAMesmaSoma()
        {
            Fenvivik_DbConnection cn = Motor.Abre("SQLITE");
            cn.Execute("CREATE TABLE PRECO (VALOR NUMERIC(10,2))");
            cn.Execute("INSERT INTO PRECO VALUES (7.25)");
            cn.Execute("INSERT INTO PRECO VALUES (13.99)");
            CultureInfo antes = Thread.CurrentThread.CurrentCulture;
            // pt-BR writes a comma as decimal separator; the dump must still yield values that
            // replay to the sum 7.25 + 13.99 = 21.24.
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            try
            {
                Assert.True(cn.ExtrairTabela("PRECO", _script, true));
                Fenvivik_DbConnection novo = Motor.Abre("SQLITE");
                Assert.True(novo.ExecutarScript(_script));
                Assert.Equal(21.24m, novo.SelectReader("SELECT SUM(VALOR) AS TOTAL FROM PRECO").FieldByName("TOTAL").AsDecimal);
            }
            finally
            {
                // Restoring the culture keeps it from reaching later tests on the same thread.
                Thread.CurrentThread.CurrentCulture = antes;
            }
        }

        [Fact]
        public void LiteraisDeDataNaoDependemDaCultura()
        {
            Fenvivik_DbConnection cn = Motor.Abre("SQLITE");
            CultureInfo antes = Thread.CurrentThread.CurrentCulture;
            // A cloned invariant culture with '.' between time parts, '-' between date parts and
            // ',' as decimal mark; each literal below must keep its own fixed format anyway.
            CultureInfo cultura = (CultureInfo)CultureInfo.InvariantCulture.Clone();
            cultura.DateTimeFormat.TimeSeparator = ".";
            cultura.DateTimeFormat.DateSeparator = "-";
            cultura.NumberFormat.NumberDecimalSeparator = ",";
            Thread.CurrentThread.CurrentCulture = cultura;
            try
            {
                DateTime quando = new DateTime(2024, 3, 5, 14, 7, 9);
                Assert.Equal("STRFTIME('%s', '2024-03-05 14:07:09')", cn.DateTimeToDateTimeUnix(quando));
                // These connections are only constructed to produce literals, never opened:
                // Firebird casts month/day/year text, Oracle uses TO_DATE with an explicit mask.
                Assert.Equal("cast( '03/05/2024 14:07:09' as TIMESTAMP)", new Ldx_FirebirdConnection("", "").DateTimeToDateTimeUnix(quando));
                Assert.Equal("TO_DATE('2024/03/05 14:07:09', 'yyyy/mm/dd hh24:mi:ss')", new Ldx_OracleConnection("", "").DateTimeToDateTimeUnix(quando));
                Assert.Equal("1.5", cn.DecimalToPadrao(1.5m));
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = antes;
            }
        }
    }
}
