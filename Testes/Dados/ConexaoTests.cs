/*
 * Tests the static Persistencia.Conexao: the shared Connection, which is built from _banco and
 * that engine's string builder whenever it is read after being set to null. Each test instance
 * gets its own temporary SQLite file. Dispose closes and clears the shared connection, resets the
 * SQLite builder fields the tests touch and deletes the file, because Conexao is static and its
 * settings would otherwise carry into later tests. The expected connection strings list only the
 * properties that were filled, with keys in alphabetical order.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Landix;
using Persistencia;
using Xunit;

namespace Testes.Dados
{
    public class ConexaoTests : IDisposable
    {
        /// <summary>
        /// A new Guid for each instance, so no two tests write to the same database file.
        /// </summary>
        private readonly string _arquivo = Path.Combine(Path.GetTempPath(), "conexao_" + Guid.NewGuid().ToString("N") + ".db");

        public void Dispose()
        {
            if (Conexao.Connection != null) Conexao.Connection.Close();
            Conexao.Connection = null;
            Conexao.SQLiteStringConnection.DataSource = "";
            Conexao.SQLiteStringConnection.Version = null;
            Conexao.SQLiteStringConnection.Pooling = null;
            File.Delete(_arquivo);
        }

        [Fact]
        public void ExemploDoReadmeGravaELeUmaTabela()
        {
            // Executa runs the example against the given file and returns the name it read back.
            Assert.Equal("Ana", ExemploReadme.Executa(_arquivo));
            Assert.True(File.Exists(_arquivo));
            // As a program of its own it must exit cleanly every time: the finalizers that run at
            // the end must not touch a SQLite connection the runtime has already finalized.
            for (int i = 0; i < 8; i++)
            {
                File.Delete(_arquivo);
                // The example runs under mono as a separate process from the test output folder.
                // The path is quoted so that a temp path with spaces stays one argument.
                ProcessStartInfo info = new ProcessStartInfo("mono", "Exemplo.exe \"" + _arquivo + "\"");
                info.WorkingDirectory = AppDomain.CurrentDomain.BaseDirectory;
                info.UseShellExecute = false;
                info.RedirectStandardOutput = true;
                info.RedirectStandardError = true;
                using (Process programa = Process.Start(info))
                {
                    // Both streams are read to the end before WaitForExit. The error text then
                    // becomes the assertion message when the exit code is not 0.
                    string saida = programa.StandardOutput.ReadToEnd();
                    string erro = programa.StandardError.ReadToEnd();
                    programa.WaitForExit();
                    Assert.True(programa.ExitCode == 0, erro);
                    Assert.Equal("Ana", saida.Trim());
                }
            }
        }

        [Fact]
        public void SqliteExecutaSelecionaELeCampos()
        {
            // The engine is set first, because setting Connection to null makes the next read
            // build a connection for the current _banco.
            Conexao._banco = Fenvivik_Enum.BANCO.SQLITE;
            Conexao.SQLiteStringConnection.DataSource = _arquivo;
            Conexao.Connection = null;
            Fenvivik_DbConnection cn = Conexao.Connection;
            Assert.IsType<Ldx_SQLiteConnection>(cn);
            Assert.True(cn.Open());
            Assert.True(cn.IsOpen);
            cn.Execute("CREATE TABLE PRODUTO (ID INTEGER, NOME VARCHAR(30), PRECO NUMERIC)");
            // Execute returns the number of affected rows, here 1 for a single insert.
            Assert.Equal(1, cn.Execute("INSERT INTO PRODUTO VALUES (7, 'Caneta', 2.5)"));
            cn.Execute("INSERT INTO PRODUTO VALUES (8, 'Lapis', 1)");

            // The table starts on its first row, ID 7 by the ORDER BY, and Next moves to ID 8.
            Fenvivik_DbDataTable tabela = cn.SelectTable("SELECT * FROM PRODUTO ORDER BY ID", "PRODUTO");
            Assert.Equal(2, tabela.RecordCount);
            Assert.Equal(7, tabela.FieldByName("ID").AsInteger);
            Assert.True(tabela.Next());
            Assert.Equal("Lapis", tabela.FieldByName("NOME").AsString);

            Ldx_DbDataReader leitor = cn.SelectReader("SELECT NOME, PRECO FROM PRODUTO WHERE ID = 7");
            Assert.False(leitor.IsEmpty);
            Assert.Equal("Caneta", leitor.FieldByName("NOME").AsString);
            // The NUMERIC value 2.5 comes back as exactly 2.5m.
            Assert.Equal(2.5m, leitor.FieldByName("PRECO").AsDecimal);
            leitor.Close();
            Assert.True(cn.Close());
            Assert.False(cn.IsOpen);
        }

        [Fact]
        public void StringDeConexaoDeixaDeForaOQueEstaEmBranco()
        {
            Conexao._banco = Fenvivik_Enum.BANCO.SQLITE;
            Conexao.SQLiteStringConnection.DataSource = _arquivo;
            Conexao.SQLiteStringConnection.Version = 3;
            Conexao.SQLiteStringConnection.Pooling = false;
            // A password of only spaces counts as blank and is left out. Version 3 and Pooling
            // false appear, in key order: Data Source, Pooling, Version.
            Conexao.SQLiteStringConnection.Password = "   ";
            Conexao.Connection = null;
            Assert.Equal("Data Source=" + _arquivo + ";Pooling=false;Version=3;", Conexao.Connection.Connection.ConnectionString);
            // Dispose does not reset Password, so the test clears it itself.
            Conexao.SQLiteStringConnection.Password = "";
        }

        [Fact]
        public void ConexaoCompartilhadaSoSeRefazQuandoAnulada()
        {
            Conexao._banco = Fenvivik_Enum.BANCO.POSTGRESQL;
            Conexao.PostgreSQLStringConnection.Server = "127.0.0.1";
            Conexao.PostgreSQLStringConnection.Port = 5432;
            Conexao.PostgreSQLStringConnection.Database = "loja";
            Conexao.PostgreSQLStringConnection.UserId = "ana";
            Conexao.PostgreSQLStringConnection.Pooling = false;
            Conexao.Connection = null;
            Fenvivik_DbConnection pg = Conexao.Connection;
            Assert.IsType<Fenvivik_PostgreSQLConnection>(pg);
            Assert.Equal("Database=loja;Pooling=false;Port=5432;Server=127.0.0.1;User Id=ana;", pg.Connection.ConnectionString);
            // Changing _banco alone does not rebuild anything: the same instance comes back until
            // Connection is set to null.
            Conexao._banco = Fenvivik_Enum.BANCO.FIREBIRD;
            Assert.Same(pg, Conexao.Connection);

            Conexao.FirebirdStringConnection.DataSource = "127.0.0.1";
            Conexao.FirebirdStringConnection.Database = "/dados/loja.fdb";
            // Dialect is set to 4, yet the expected string has no Dialect entry. Empty Charset and
            // Password and a null Pooling are also missing from it.
            Conexao.FirebirdStringConnection.Dialect = 4;
            Conexao.FirebirdStringConnection.User = "SYSDBA";
            Conexao.FirebirdStringConnection.Port = 3050;
            Conexao.FirebirdStringConnection.Charset = Conexao.FirebirdStringConnection.Password = "";
            Conexao.FirebirdStringConnection.Pooling = null;
            Conexao.Connection = null;
            Assert.IsType<Ldx_FirebirdConnection>(Conexao.Connection);
            Assert.Equal("Database=/dados/loja.fdb;DataSource=127.0.0.1;Port=3050;User=SYSDBA;", Conexao.Connection.Connection.ConnectionString);
            // Dialect is left null again, since Dispose does not touch the Firebird builder.
            Conexao.FirebirdStringConnection.Dialect = null;
        }

        [Fact]
        public void OracleESqlServerMontamStringEFragmentos()
        {
            Conexao._banco = Fenvivik_Enum.BANCO.ORACLE;
            Conexao.OracleStringConnection.DataSource = "XE";
            Conexao.OracleStringConnection.UserID = "loja";
            Conexao.OracleStringConnection.Password = "segredo";
            Conexao.OracleStringConnection.MaxPoolSize = 5;
            Conexao.Connection = null;
            Fenvivik_DbConnection ora = Conexao.Connection;
            Assert.IsType<Ldx_OracleConnection>(ora);
            // The expected text keeps the space in "Max Pool Size =5" exactly as the Oracle
            // builder writes it.
            Assert.Equal("Data Source=XE;Max Pool Size =5;Password=segredo;User ID=loja;", ora.Connection.ConnectionString);
            // The date helpers return SQL text: Oracle formats with TO_CHAR and adds days with a
            // plain "+ (n)".
            Assert.Equal("TO_CHAR(DT, 'dd/mm/yyyy hh24:mi:ss')", ora.DateTimeUnixToDateTimePadrao("DT"));
            Assert.Equal("DT + (2)", ora.DateTimeUnixToDateTimeAddDias("DT", 2));
            // Only the start is checked: the decimal goes in as the text '1.5', with a dot.
            Assert.StartsWith("TO_NUMBER('1.5',", ora.DecimalToPadrao(1.5m));

            Conexao._banco = Fenvivik_Enum.BANCO.SQL_SERVER;
            Conexao.SQLServerStringConnection.DataSource = "127.0.0.1";
            Conexao.SQLServerStringConnection.InitialCatalog = "loja";
            Conexao.SQLServerStringConnection.IntegratedSecurity = false;
            Conexao.Connection = null;
            Fenvivik_DbConnection sql = Conexao.Connection;
            Assert.IsType<Fenvivik_SQLServerConnection>(sql);
            Assert.Equal("Data Source=127.0.0.1;Initial Catalog=loja;Integrated Security=false;", sql.Connection.ConnectionString);
            // SQL Server style 120 reads the literal as yyyy-mm-dd hh:mi:ss. Style 108 gives
            // hh:mi:ss, which VARCHAR(5) cuts to hh:mi.
            Assert.Equal("CONVERT(DATETIME, '2024-03-05 14:07:09', 120)", sql.DateTimeToDateTimeUnix(new DateTime(2024, 3, 5, 14, 7, 9)));
            Assert.Equal("DATEADD(DAY, 2, DT)", sql.DateTimeUnixToDateTimeAddDias("DT", 2));
            Assert.Equal("CONVERT(VARCHAR(5), DT, 108)", sql.DateTimeUnixToTimePadrao("DT"));
            // The engine goes back to SQLite so later tests do not read a SQL Server connection.
            Conexao.Connection = null;
            Conexao._banco = Fenvivik_Enum.BANCO.SQLITE;
        }
    }
}
