using System;
using System.IO;
using System.Landix;
using Persistencia;
using Xunit;

namespace Testes.Dados
{
    public class ConexaoTests : IDisposable
    {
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
            Assert.Equal("Ana", ExemploReadme.Executa(_arquivo));
            Assert.True(File.Exists(_arquivo));
        }

        [Fact]
        public void SqliteExecutaSelecionaELeCampos()
        {
            Conexao._banco = Fenvivik_Enum.BANCO.SQLITE;
            Conexao.SQLiteStringConnection.DataSource = _arquivo;
            Conexao.Connection = null;
            Fenvivik_DbConnection cn = Conexao.Connection;
            Assert.IsType<Ldx_SQLiteConnection>(cn);
            Assert.True(cn.Open());
            Assert.True(cn.IsOpen);
            cn.Execute("CREATE TABLE PRODUTO (ID INTEGER, NOME VARCHAR(30), PRECO NUMERIC)");
            Assert.Equal(1, cn.Execute("INSERT INTO PRODUTO VALUES (7, 'Caneta', 2.5)"));
            cn.Execute("INSERT INTO PRODUTO VALUES (8, 'Lapis', 1)");

            Fenvivik_DbDataTable tabela = cn.SelectTable("SELECT * FROM PRODUTO ORDER BY ID", "PRODUTO");
            Assert.Equal(2, tabela.RecordCount);
            Assert.Equal(7, tabela.FieldByName("ID").AsInteger);
            Assert.True(tabela.Next());
            Assert.Equal("Lapis", tabela.FieldByName("NOME").AsString);

            Ldx_DbDataReader leitor = cn.SelectReader("SELECT NOME, PRECO FROM PRODUTO WHERE ID = 7");
            Assert.False(leitor.IsEmpty);
            Assert.Equal("Caneta", leitor.FieldByName("NOME").AsString);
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
            Conexao.SQLiteStringConnection.Password = "   ";
            Conexao.Connection = null;
            Assert.Equal("Data Source=" + _arquivo + ";Pooling=false;Version=3;", Conexao.Connection.Connection.ConnectionString);
            Conexao.SQLiteStringConnection.Password = "";
        }
    }
}
