/*
 * Round-trips tables through .zfx packages between SQLite databases opened with
 * Ldx_SQLiteConnection. BancoDeOrigem builds two tables plus an LDXED dictionary describing their
 * fields, and Exporta writes part of them into a package through DBSQL's Exp calls. The tests then
 * import with DBSQL.ImpExtrairTabelas or the connection's ExtractZFX, including packages written
 * line by line with ZFX to force failures. FechaAsCaixas supplies a timer that closes the error
 * boxes those failures open, so the calls can return. A last test covers TextFile's write, append
 * and read cycle.
 */
using System;
using System.IO;
using System.Landix;
using System.Windows.Forms;
using ralraro;
using Xunit;

namespace Testes.Pacotes
{
    public class ZfxTests : IDisposable
    {
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), "zfx_" + Guid.NewGuid().ToString("N"));

        public ZfxTests()
        {
            Directory.CreateDirectory(_pasta);
        }

        public void Dispose()
        {
            Directory.Delete(_pasta, true);
        }

        private Fenvivik_DbConnection Banco(string nome)
        {
            string arquivo = Path.Combine(_pasta, nome);
            // The file path goes in twice, once in the connection string and once as a separate
            // argument; the per-test folder keeps names like "destino.db" from clashing.
            Fenvivik_DbConnection cn = new Ldx_SQLiteConnection("Data Source=" + arquivo + ";", arquivo);
            cn.Open();
            return cn;
        }

        // Two tables and their dictionary (LDXED: TAB, FIELD, TYPE, SIZE, PREC, FLAGS).
        private Fenvivik_DbConnection BancoDeOrigem()
        {
            Fenvivik_DbConnection cn = Banco("origem.db");
            cn.Execute("CREATE TABLE LDXED (TAB VARCHAR(32), FIELD VARCHAR(6), TYPE CHAR(1), SIZE INTEGER, PREC INTEGER, FLAGS INTEGER)");
            // The two ID rows carry flag 1 and all other rows carry 0.
            cn.Execute("INSERT INTO LDXED VALUES ('PRODUTO', 'ID', 'I', 11, 0, 1), ('PRODUTO', 'NOME', 'C', 30, 0, 0), " +
                       "('PRODUTO', 'PRECO', 'F', 10, 2, 0), ('PRODUTO', 'DATA', 'T', 11, 0, 0), ('PRODUTO', 'ATIVO', 'B', 1, 0, 0), " +
                       "('CLIENTE', 'ID', 'I', 11, 0, 1), ('CLIENTE', 'NOME', 'C', 20, 0, 0)");
            cn.Execute("CREATE TABLE PRODUTO (ID INT, NOME CHAR(30), PRECO FLOAT(11,2), DATA INT, ATIVO INT)");
            // The rows cover a doubled quote, a backslash followed by CR LF built with char(13,
            // 10), and a negative decimal. Row 3 is left out of the export by the "where ID < 3"
            // filter.
            cn.Execute("INSERT INTO PRODUTO VALUES (1, 'Caneta ''azul''', 2.5, 1700000000, 1), " +
                       "(-2, 'C:\\pasta' || char(13, 10) || 'linha 2', -1234.75, 0, 0), (3, 'fora do filtro', 0, 0, 1)");
            cn.Execute("CREATE TABLE CLIENTE (ID INT, NOME CHAR(20))");
            cn.Execute("INSERT INTO CLIENTE VALUES (7, 'Ana')");
            return cn;
        }

        private string Exporta(Fenvivik_DbConnection cn)
        {
            string pacote = Path.Combine(_pasta, "pacote.zfx");
            // Calls must go ExpCriar, then one ExpAnexarTabela per table with its filter and
            // dictionary table name, then ExpFechar to finish the package.
            Assert.True(DBSQL.ExpCriar(pacote));
            Assert.True(DBSQL.ExpAnexarTabela(cn.Connection, "PRODUTO", "where ID < 3", "LDXED"));
            Assert.True(DBSQL.ExpAnexarTabela(cn.Connection, "CLIENTE", "", "LDXED"));
            DBSQL.ExpFechar();
            return pacote;
        }

        [Fact]
        public void ExportaDuasTabelasEImportaNumBancoVazio()
        {
            Fenvivik_DbConnection origem = BancoDeOrigem();
            string pacote = Exporta(origem);
            origem.Close();

            Fenvivik_DbConnection destino = Banco("destino.db");
            // The target database is empty, so the import itself must create both tables for the
            // queries below.
            DBSQL.ImpExtrairTabelas(destino.Connection, pacote, false);

            // Ordered by ID, the -2 row comes first and then 1; row 3 was filtered out, so
            // RecordCount is 2.
            Fenvivik_DbDataTable produto = destino.SelectTable("SELECT * FROM PRODUTO ORDER BY ID", "PRODUTO");
            Assert.Equal(2, produto.RecordCount);
            Assert.Equal(-2, produto.FieldByName("ID").AsInteger);
            Assert.Equal("C:\\pasta\r\nlinha 2", produto.FieldByName("NOME").AsString);
            Assert.Equal(-1234.75m, produto.FieldByName("PRECO").AsDecimal);
            Assert.Equal(0, produto.FieldByName("ATIVO").AsInteger);
            Assert.True(produto.Next());
            Assert.Equal(1, produto.FieldByName("ID").AsInteger);
            Assert.Equal("Caneta 'azul'", produto.FieldByName("NOME").AsString);
            Assert.Equal(2.5m, produto.FieldByName("PRECO").AsDecimal);
            Assert.Equal(1700000000, produto.FieldByName("DATA").AsInteger);
            Assert.Equal(1, produto.FieldByName("ATIVO").AsInteger);
            Assert.Equal("Ana", destino.SelectTable("SELECT NOME FROM CLIENTE WHERE ID = 7", "CLIENTE").FieldByName("NOME").AsString);
            destino.Close();
        }

        [Fact]
        public void ExtractZfxImportaComBackupEDesfazOQueFalha()
        {
            Fenvivik_DbConnection origem = BancoDeOrigem();
            string pacote = Exporta(origem);
            origem.Close();
            string arquivo = Path.Combine(_pasta, "destino.db");
            Fenvivik_DbConnection destino = Banco("destino.db");
            destino.Execute("CREATE TABLE CLIENTE (ID INT, NOME CHAR(20))");
            destino.Execute("INSERT INTO CLIENTE VALUES (1, 'Velho')");

            // A successful import leaves no ".bck" file, and the first row read from CLIENTE is
            // the package's "Ana" rather than the old "Velho".
            Assert.True(destino.ExtractZFX(pacote, false));
            Assert.False(File.Exists(arquivo + ".bck"));
            Assert.Equal("Ana", destino.SelectTable("SELECT NOME FROM CLIENTE", "CLIENTE").FieldByName("NOME").AsString);
            destino.Close();
            // The bytes are captured after close, so the failed import below can be checked for
            // leaving the file exactly as it was.
            byte[] antes = File.ReadAllBytes(arquivo);

            // CLIENTE imports, then a record of PRODUTO can't be read: the error box is closed by
            // the timer and the database file is put back from the backup.
            string ruim = Path.Combine(_pasta, "ruim.zfx");
            IntPtr z = ZFX.rewrite(ruim);
            // These raw lines must keep CLIENTE importable and PRODUTO unreadable; otherwise the
            // byte comparison at the end no longer tests the restore.
            foreach (string linha in new string[] { "!!0", "011CLIENTE:01:0:", "013ID:I:11:0:1;NOME:C:20:0:0;",
                "01400000000009Novo                ", "015", "021PRODUTO:02:0:", "023ID:I:11:0:1;", "024nao-numero", "025", "zz9" })
            {
                ZFX.writeln(z, linha);
            }
            ZFX.close(z);
            // The timer starts before the call because the error box would otherwise keep
            // ExtractZFX from returning; it is disposed right after.
            Timer timer = FechaAsCaixas();
            Assert.False(destino.ExtractZFX(ruim, false));
            timer.Dispose();
            destino.Close();
            // Equal bytes show the database was put back from the backup, undoing CLIENTE's
            // partial import.
            Assert.Equal(antes, File.ReadAllBytes(arquivo));
        }

        /// <summary>
        /// A started timer that closes the error box the code under test opens.
        /// </summary>
        private static Timer FechaAsCaixas()
        {
            Timer timer = new Timer();
            timer.Interval = 300;
            timer.Tick += delegate
            {
                // Each tick closes whichever form comes first in OpenForms, at most one; the 300
                // ms interval gives the box time to open.
                foreach (Form f in Application.OpenForms) { f.Close(); break; }
            };
            timer.Start();
            return timer;
        }

        [Fact]
        public void ImportacaoComInsertQueFalhaAcusaOErro()
        {
            // The second record repeats the primary key: its insert fails and the import must say so.
            string pacote = Path.Combine(_pasta, "repetido.zfx");
            IntPtr z = ZFX.rewrite(pacote);
            // ImpExtrairTabelas must report this failure by throwing; ThrowsAny accepts any
            // exception type.
            foreach (string linha in new string[] { "!!0", "011CLIENTE:01:0:", "01201:P:ID:*:", "013ID:I:11:0:1;NOME:C:20:0:0;",
                "01400000000007Ana                 ", "01400000000007Bia                 ", "015", "zz9" })
            {
                ZFX.writeln(z, linha);
            }
            ZFX.close(z);
            Fenvivik_DbConnection destino = Banco("destino.db");
            Timer timer = FechaAsCaixas();
            Assert.ThrowsAny<Exception>(() => DBSQL.ImpExtrairTabelas(destino.Connection, pacote, false));
            timer.Dispose();
            destino.Close();
        }

        [Fact]
        public void ExtractZfxNaoImportaSemBackup()
        {
            Fenvivik_DbConnection origem = BancoDeOrigem();
            string pacote = Exporta(origem);
            origem.Close();
            string arquivo = Path.Combine(_pasta, "destino.db");
            Fenvivik_DbConnection destino = Banco("destino.db");
            // Folders where the backup goes: copying the database there throws, and the error box
            // is closed by the timer.
            Directory.CreateDirectory(Path.Combine(arquivo + ".bck", "destino.db"));
            Timer timer = FechaAsCaixas();
            Assert.False(destino.ExtractZFX(pacote, false));
            timer.Dispose();
            Assert.False(destino.ExistTable("CLIENTE"));
            destino.Close();
        }

        [Fact]
        public void TextFileEscreveAcrescentaELeAteOFim()
        {
            string arquivo = Path.Combine(_pasta, "linhas.txt");
            // Each handle comes from rewrite, append or reset, all called with 100, and is closed
            // before the file is reopened; append adds after the line already written.
            IntPtr h = TextFile.rewrite(arquivo, 100);
            Assert.True(TextFile.isopen(h));
            TextFile.writeln(h, "primeira");
            TextFile.close(h);
            h = TextFile.append(arquivo, 100);
            TextFile.writeln(h, "segunda ç");
            TextFile.close(h);

            h = TextFile.reset(arquivo, 100);
            string lidas = "";
            // readln returns each line without its ending, so joining with "|" gives exactly the
            // two lines, and the ç must survive the round trip.
            while (!TextFile.eof(h))
            {
                lidas += TextFile.readln(h) + "|";
            }
            TextFile.close(h);
            Assert.Equal("primeira|segunda ç|", lidas);
        }
    }
}
