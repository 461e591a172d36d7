// The README's example, compiled by the build so that it can't rot (ConexaoTests runs it, and runs Exemplo.exe).
using System.Landix;
using Persistencia;

namespace Testes
{
    public static class ExemploReadme
    {
        public static string Executa(string arquivo)
        {
            Conexao._banco = Fenvivik_Enum.BANCO.SQLITE;
            Conexao.SQLiteStringConnection.DataSource = arquivo;
            Conexao.Connection = null;                      // rebuilt from the settings above
            Fenvivik_DbConnection cn = Conexao.Connection;
            cn.Open();
            cn.Execute("CREATE TABLE CLIENTE (ID INTEGER, NOME VARCHAR(40))");
            cn.Execute("INSERT INTO CLIENTE VALUES (1, 'Ana')");
            Fenvivik_DbDataTable tabela = cn.SelectTable("SELECT * FROM CLIENTE", "CLIENTE");
            string nome = tabela.FieldByName("NOME").AsString;
            cn.Close();
            return nome;
        }

        // The example as a program (Exemplo.exe): the connection is then dropped, as the comment
        // above invites, and the process must still exit cleanly.
        public static void Main(string[] args)
        {
            string nome = Executa(args[0]);
            Conexao.Connection = null;
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();
            System.Console.WriteLine(nome);
        }
    }
}
