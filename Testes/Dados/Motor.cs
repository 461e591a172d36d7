/*
 * Prepares Conexao for one engine and keeps the connection it opened in static fields shared by
 * every caller. Abre first calls Fecha, parses the engine name into Fenvivik_Enum.BANCO, fills in
 * that engine's string builder, then clears and reads Connection so a new one is built and opened.
 * Server settings come from environment variables through Env, which throws when one is missing or
 * empty. Tabela recreates a table on the open connection. Fecha disposes the connection and
 * deletes the SQLite file when there is one.
 */
using System;
using System.IO;
using System.Landix;
using Persistencia;

namespace Testes.Dados
{
    /// <summary>
    /// Points Persistencia.Conexao at one engine: SQLite on a temporary file, PostgreSQL and
    /// Firebird on the servers testes.sh starts (TESTE_PG_*, TESTE_FB_*).
    /// </summary>
    internal static class Motor
    {
        /// <summary>
        /// The path of the current SQLite file, or null while no SQLite database is open.
        /// </summary>
        private static string _arquivo;
        private static Fenvivik_DbConnection _cn;

        public static Fenvivik_DbConnection Abre(string motor)
        {
            // The previous connection, and any previous SQLite file, are released before the
            // engine changes.
            Fecha();
            // The name must match a member of BANCO exactly, or Enum.Parse throws.
            Conexao._banco = (Fenvivik_Enum.BANCO)Enum.Parse(typeof(Fenvivik_Enum.BANCO), motor);
            if (motor == "SQLITE")
            {
                _arquivo = Path.Combine(Path.GetTempPath(), "motor_" + Guid.NewGuid().ToString("N") + ".db");
                Conexao.SQLiteStringConnection.DataSource = _arquivo;
            }
            if (motor == "POSTGRESQL")
            {
                Conexao.PostgreSQLStringConnection.Server = Env("TESTE_PG_HOST");
                // int.Parse throws when the port variable is not a number.
                Conexao.PostgreSQLStringConnection.Port = int.Parse(Env("TESTE_PG_PORT"));
                Conexao.PostgreSQLStringConnection.Database = Env("TESTE_PG_DB");
                Conexao.PostgreSQLStringConnection.UserId = Env("TESTE_PG_USER");
                Conexao.PostgreSQLStringConnection.Pooling = false;
            }
            if (motor == "FIREBIRD")
            {
                Conexao.FirebirdStringConnection.DataSource = Env("TESTE_FB_HOST");
                Conexao.FirebirdStringConnection.Port = int.Parse(Env("TESTE_FB_PORT"));
                Conexao.FirebirdStringConnection.Database = Env("TESTE_FB_DB");
                Conexao.FirebirdStringConnection.User = Env("TESTE_FB_USER");
                Conexao.FirebirdStringConnection.Password = Env("TESTE_FB_SENHA");
                Conexao.FirebirdStringConnection.Charset = "UTF8";
                Conexao.FirebirdStringConnection.Dialect = 3;
                Conexao.FirebirdStringConnection.Pooling = false;
            }
            // Setting Connection to null makes the next read build a new connection from the
            // settings just written.
            Conexao.Connection = null;
            _cn = Conexao.Connection;
            _cn.Open();
            return _cn;
        }

        private static string Env(string nome)
        {
            string valor = Environment.GetEnvironmentVariable(nome);
            // An empty value is treated the same as a missing one.
            if (string.IsNullOrEmpty(valor))
                throw new InvalidOperationException(nome + " não definida: rode os testes por ./testes.sh, que sobe os servidores.");
            return valor;
        }

        /// <summary>
        /// Drops the table (the servers keep it between tests) and creates it again.
        /// </summary>
        public static void Tabela(Fenvivik_DbConnection cn, string nome, string colunas)
        {
            // Checking first keeps a DROP from running when the table does not exist yet.
            if (cn.ExistTable(nome))
                cn.Execute("DROP TABLE " + nome);
            cn.Execute("CREATE TABLE " + nome + " (" + colunas + ")");
        }

        public static void Fecha()
        {
            if (_cn != null)
                _cn.Dispose();
            // Both references are cleared, so the next read of Conexao.Connection builds a new
            // connection.
            _cn = null;
            Conexao.Connection = null;
            if (_arquivo != null)
            {
                // DataSource is cleared before the file goes, so no later connection points at the
                // deleted file.
                Conexao.SQLiteStringConnection.DataSource = "";
                File.Delete(_arquivo);
                _arquivo = null;
            }
        }
    }
}
