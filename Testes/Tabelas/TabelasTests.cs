/*
 * Exercises the table engine against a fresh SQLite file in each test. Ldx_EngineTable creates or
 * upgrades a table from a field list and records each field in LDXPCKOD, and Ldx_PckOD queries and
 * drops what that registry holds. Ldx_PckEd builds the LDXED list from LDXPCKOD and a hand-made
 * LDXOD, and Ldx_MwOD reads and prunes the tables listed in LDXOD. Tests add their own rows
 * through the shared connection and read them back with plain SQL, so each step relies on the ones
 * before it in the same test.
 */
using System;
using System.IO;
using System.Landix;
using ralraro;
using Xunit;

namespace Testes.Tabelas
{
    public class TabelasTests : IDisposable
    {
        /// <summary>
        /// The GUID in the name gives each instance its own database, and xUnit makes one instance
        /// per test, so tests don't share tables.
        /// </summary>
        private readonly string _arquivo = Path.Combine(Path.GetTempPath(), "tabelas_" + Guid.NewGuid().ToString("N") + ".db");
        private readonly Fenvivik_DbConnection _cn;

        public TabelasTests()
        {
            // Pooling=false leaves no pooled handle on the file once the connection is disposed,
            // so Dispose can delete it.
            _cn = new Ldx_SQLiteConnection("Data Source=" + _arquivo + ";Pooling=false", _arquivo);
            _cn.Open();
        }

        public void Dispose()
        {
            _cn.Dispose();
            File.Delete(_arquivo);
        }

        /// <summary>
        /// Returns what OpenUpgradeTable reports: true when the table was created or brought to the
        /// given fields. The engine is disposed before returning.
        /// </summary>
        private bool Atualiza(string tabela, params Fenvivik_Field[] campos)
        {
            Ldx_EngineTable engine = new Ldx_EngineTable(_cn, tabela);
            foreach (Fenvivik_Field campo in campos)
                engine.AddField(campo);
            bool ok = engine.OpenUpgradeTable();
            engine.Dispose();
            return ok;
        }

        private static Fenvivik_Field Codigo()
        {
            // All three flags are set, which Registro shows as 111, with "0" as default.
            return new Fenvivik_Field("CODIGO", Fenvivik_Enum.DataTypes.Integer, 10, 0, true, "0", true, true);
        }

        /// <summary>
        /// Compresses the LDXPCKOD row of one field into "type size,prec flags 'default'", the
        /// flags being NULLVL, PRK and AUTINC in that order. For CODIGO that gives "I10,0 111 '0'".
        /// Returns null when the field has no row.
        /// </summary>
        private string Registro(string tabela, string campo)
        {
            Fenvivik_DbDataTable dt = _cn.SelectTable("SELECT TYPE, SIZE, PREC, NULLVL, DEF, PRK, AUTINC FROM LDXPCKOD WHERE TAB = '" + tabela + "' AND FIELD = '" + campo + "'");
            string r = dt.IsEmpty ? null : dt.FieldByName("TYPE").AsString + dt.FieldByName("SIZE").AsInteger + "," + dt.FieldByName("PREC").AsInteger + " "
                + dt.FieldByName("NULLVL").AsInteger + dt.FieldByName("PRK").AsInteger + dt.FieldByName("AUTINC").AsInteger + " '" + dt.FieldByName("DEF").AsString + "'";
            dt.Dispose();
            return r;
        }

        [Fact]
        public void EngineTableCriaATabelaEAcrescentaOCampoNovo()
        {
            Assert.True(Atualiza("CLIENT", Codigo(), new Fenvivik_Field("NOME", Fenvivik_Enum.DataTypes.String, 40, 0, false, "sem nome", false, false)));
            _cn.Execute("INSERT INTO CLIENT (NOME) VALUES ('Ana')");
            // The second call repeats the existing fields and adds SALDO, and Ana's row survives
            // the upgrade.
            Assert.True(Atualiza("CLIENT", Codigo(), new Fenvivik_Field("NOME", Fenvivik_Enum.DataTypes.String, 40, 0, false, "sem nome", false, false),
                                 new Fenvivik_Field("SALDO", Fenvivik_Enum.DataTypes.Decimal, 10, 2, false, "0", false, false)));
            _cn.Execute("INSERT INTO CLIENT (SALDO) VALUES (2.5)");

            Fenvivik_DbDataTable dt = _cn.SelectTable("SELECT * FROM CLIENT ORDER BY CODIGO");
            Assert.Equal(2, dt.RecordCount);
            // Ana's row got CODIGO 1 from autoincrement and SALDO 0 from the default of a column
            // added after that row was inserted.
            Assert.Equal(1, dt.FieldByName("CODIGO").AsInteger);
            Assert.Equal(0m, dt.FieldByName("SALDO").AsDecimal);
            Assert.True(dt.Next());
            Assert.Equal(2, dt.FieldByName("CODIGO").AsInteger);
            // The second row set only SALDO, so NOME takes its default.
            Assert.Equal("sem nome", dt.FieldByName("NOME").AsString);
            dt.Dispose();

            Assert.Equal("I10,0 111 '0'", Registro("CLIENT", "CODIGO"));
            Assert.Equal("C40,0 000 'sem nome'", Registro("CLIENT", "NOME"));
            Assert.Equal("F10,2 000 '0'", Registro("CLIENT", "SALDO"));
        }

        [Fact]
        public void EngineTableNoSqliteSoRegistraOCampoMudadoERecriaATabelaApagadaPorFora()
        {
            Assert.True(Atualiza("ITEM", new Fenvivik_Field("DESCR", Fenvivik_Enum.DataTypes.String, 10, 0, false)));
            // The 25-character text fits in a size-10 column because SQLite doesn't enforce
            // declared lengths.
            _cn.Execute("INSERT INTO ITEM VALUES ('caneta azul de ponta fina')");
            Assert.True(Atualiza("ITEM", new Fenvivik_Field("DESCR", Fenvivik_Enum.DataTypes.String, 30, 0, false)));
            // Growing DESCR to 30 updates its registry row, and the text is still there
            // afterwards.
            Assert.Equal("C30,0 000 ''", Registro("ITEM", "DESCR"));
            Assert.True(_cn.Select("SELECT DESCR FROM ITEM WHERE DESCR = 'caneta azul de ponta fina'"));

            _cn.Execute("DROP TABLE ITEM");
            Assert.True(Atualiza("ITEM", new Fenvivik_Field("QTD", Fenvivik_Enum.DataTypes.Integer, 10, 0, false)));
            // The table dropped behind the engine's back is recreated with QTD alone, and the
            // registry drops DESCR to match.
            Assert.Equal(new[] { "QTD" }, new Ldx_PckOD(_cn).Fields("ITEM").ToArray());
            Assert.True(_cn.ExisteField("ITEM", "QTD"));
        }

        [Fact]
        public void CampoDataTemTipoDeDataForaDoSqlite()
        {
            Fenvivik_Field data = new Fenvivik_Field("DTMSG", Fenvivik_Enum.DataTypes.DateTime, 10, 0, false);
            // The SQL Server connection is never opened, yet AddField already sets the column type
            // from it.
            new Ldx_EngineTable(new Fenvivik_SQLServerConnection("", ""), "MSG").AddField(data);
            Assert.Equal("DATETIME", data.TypeValue);
            new Ldx_EngineTable(_cn, "MSG").AddField(data);
            // AddField rewrites TypeValue on the same field object each time, so the last engine's
            // type wins; on SQLite a date becomes INTEGER.
            Assert.Equal("INTEGER", data.TypeValue);
        }

        [Fact]
        public void EngineTableRetornaFalseQuandoOSqlFalha()
        {
            // The space in the table name makes the SQL fail, and nothing is registered under that
            // name.
            Assert.False(Atualiza("TAB ERRADA", new Fenvivik_Field("QTD", Fenvivik_Enum.DataTypes.Integer, 10, 0, false)));
            Assert.False(new Ldx_PckOD(_cn).ExistsTable("TAB ERRADA"));
        }

        [Fact]
        public void PckOdComparaOsCamposEApagaAsTabelas()
        {
            Assert.True(Atualiza("PEDIDO", Codigo(), new Fenvivik_Field("OBS", Fenvivik_Enum.DataTypes.String, 20, 0, false)));
            Assert.True(Atualiza("NOTA", Codigo()));
            Ldx_PckOD od = new Ldx_PckOD(_cn);

            Assert.True(od.ExistsTable("PEDIDO"));
            Assert.True(od.ExistsField("PEDIDO", "OBS"));
            Assert.False(od.ExistsField("PEDIDO", "VALOR"));
            Assert.Equal(new[] { "CODIGO", "OBS" }, od.Fields("PEDIDO").ToArray());
            Assert.True(od.FieldModificado("PEDIDO", new Fenvivik_Field("OBS", Fenvivik_Enum.DataTypes.String, 20, 0, false)));
            Assert.False(od.FieldModificado("PEDIDO", new Fenvivik_Field("OBS", Fenvivik_Enum.DataTypes.String, 20, 0, true)));

            // DropTables removes both the physical table and its registry rows, and DropAllTables
            // then does the same for NOTA, leaving Fields empty.
            Assert.True(od.DropTables(new[] { "PEDIDO" }));
            Assert.False(_cn.ExistTable("PEDIDO"));
            Assert.False(od.ExistsTable("PEDIDO"));
            Assert.True(od.DropAllTables());
            Assert.False(_cn.ExistTable("NOTA"));
            Assert.Empty(od.Fields("NOTA"));
        }

        [Fact]
        public void PckEdProcessaAListaDoLdxpckodEDoLdxod()
        {
            Assert.True(Atualiza("VENDA", Codigo(), new Fenvivik_Field("VALOR", Fenvivik_Enum.DataTypes.Decimal, 12, 2, false)));
            // LDXOD is created by hand with one ROTA row, as the source for tables added as
            // TPDIC.MW.
            _cn.Execute("CREATE TABLE LDXOD (TAB VARCHAR(32), FIELD VARCHAR(6), TYPE VARCHAR(1), SIZE INTEGER, PREC INTEGER, FLAGS INTEGER)");
            _cn.Execute("INSERT INTO LDXOD VALUES ('ROTA', 'DATA', 'T', 10, 0, 0)");

            Ldx_PckEd ed = new Ldx_PckEd(_cn);
            // The VELHA.X field added here is absent from the result below.
            ed.AddField("VELHA", "X", Fenvivik_Enum.DataTypes.Boolean, 1, 0, Fenvivik_Enum.Flags.PrimaryKey);
            ed.AddTable("VENDA", TPDIC.PDA);
            ed.AddTable("ROTA", TPDIC.MW);
            Assert.True(ed.ProcessaDicionario());

            Fenvivik_DbDataTable dt = _cn.SelectTable("SELECT TAB, FIELD, TYPE, SIZE, PREC, FLAGS FROM LDXED ORDER BY TAB, FIELD");
            string linhas = "";
            // The loop reads the current row before calling Next, since SelectTable leaves the
            // cursor on the first row; an empty result would still be read once.
            do
                linhas += dt.FieldByName("TAB").AsString + "." + dt.FieldByName("FIELD").AsString + " " + dt.FieldByName("TYPE").AsString
                        + dt.FieldByName("SIZE").AsInteger + "," + dt.FieldByName("PREC").AsInteger + " " + dt.FieldByName("FLAGS").AsInteger + ";";
            while (dt.Next());
            dt.Dispose();
            // Rows come from LDXOD for ROTA and from LDXPCKOD for VENDA, ordered by TAB and FIELD.
            Assert.Equal("ROTA.DATA T10,0 0;VENDA.CODIGO I10,0 0;VENDA.VALOR F12,2 0;", linhas);

            // DeleteTable removes only VENDA's rows from LDXED, and ROTA's row stays.
            Assert.True(ed.DeleteTable("VENDA"));
            Assert.False(_cn.Select("SELECT TAB FROM LDXED WHERE TAB = 'VENDA'"));
            Assert.True(_cn.Select("SELECT TAB FROM LDXED WHERE TAB = 'ROTA'"));
        }

        [Fact]
        public void PckEdAnexaUmaTabelaDaListaAoPacoteAberto()
        {
            Assert.True(Atualiza("VENDA", Codigo(), new Fenvivik_Field("DESCR", Fenvivik_Enum.DataTypes.String, 20, 0, false),
                                 new Fenvivik_Field("VALOR", Fenvivik_Enum.DataTypes.Decimal, 10, 2, false)));
            _cn.Execute("INSERT INTO VENDA (DESCR, VALOR) VALUES ('Caneta', 2.5)");
            _cn.Execute("INSERT INTO VENDA (DESCR, VALOR) VALUES ('Lapis', 1)");
            Ldx_PckEd ed = new Ldx_PckEd(_cn);
            ed.AddTable("VENDA", TPDIC.PDA);
            // The dictionary is processed before the export. ExpCriar opens a package that
            // ExpAnexarTabela adds to until ExpFechar closes it, so these calls keep this order.
            Assert.True(ed.ProcessaDicionario());

            string pacote = Path.ChangeExtension(_arquivo, ".zfx");
            string outro = Path.ChangeExtension(_arquivo, ".destino.db");
            Assert.True(DBSQL.ExpCriar(pacote));
            Assert.True(ed.ExpAnexarTabela("VENDA"));
            DBSQL.ExpFechar();

            using (Fenvivik_DbConnection destino = new Ldx_SQLiteConnection("Data Source=" + outro + ";Pooling=false", outro))
            {
                destino.Open();
                // Extracting into a second, empty SQLite file shows that the package carries both
                // the table and its rows.
                DBSQL.ImpExtrairTabelas(destino.Connection, pacote, false);
                Fenvivik_DbDataTable dt = destino.SelectTable("SELECT * FROM VENDA ORDER BY CODIGO");
                Assert.Equal(2, dt.RecordCount);
                Assert.Equal("Caneta", dt.FieldByName("DESCR").AsString);
                Assert.True(dt.Next());
                Assert.Equal(2, dt.FieldByName("CODIGO").AsInteger);
                // Lapis keeps CODIGO 2, and its integer value 1 reads back as 1m.
                Assert.Equal(1m, dt.FieldByName("VALOR").AsDecimal);
                dt.Dispose();
            }
            File.Delete(pacote);
            File.Delete(outro);
        }

        [Fact]
        public void MwOdLeOCatalogoEApagaAsTabelasForaDaLista()
        {
            Ldx_MwOD mw = new Ldx_MwOD(_cn);
            Assert.False(mw.ExistsTable("ROTA"));
            // Before LDXOD exists, both calls return false instead of throwing.
            Assert.False(mw.DropTable("ROTA"));

            _cn.Execute("CREATE TABLE LDXOD (TAB VARCHAR(32), FIELD VARCHAR(6), TYPE VARCHAR(1), SIZE INTEGER, PREC INTEGER, FLAGS INTEGER)");
            foreach (string tabela in new[] { "ROTA", "CARGA", "FROTA" })
            {
                _cn.Execute("CREATE TABLE " + tabela + " (CODIGO INTEGER)");
                _cn.Execute("INSERT INTO LDXOD VALUES ('" + tabela + "', 'CODIGO', 'I', 10, 0, 0)");
            }
            Assert.True(mw.ExistsTable("ROTA"));
            Assert.True(mw.ExistsTableField("ROTA", "CODIGO"));
            Assert.False(mw.ExistsTableField("ROTA", "NOME"));

            // DropRestrictTables keeps the listed table and drops the other tables named in LDXOD,
            // removing them from the catalog as well.
            Assert.True(mw.DropRestrictTables(new[] { "ROTA" }));
            Assert.True(_cn.ExistTable("ROTA"));
            Assert.False(_cn.ExistTable("CARGA") || _cn.ExistTable("FROTA"));
            Assert.False(mw.ExistsTable("CARGA"));

            Assert.True(mw.DropAllTables());
            // DropAllTables removes the last table from both the database and LDXOD.
            Assert.False(_cn.ExistTable("ROTA") || mw.ExistsTable("ROTA"));
        }
    }
}
