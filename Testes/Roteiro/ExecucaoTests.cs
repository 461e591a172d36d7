/*
 * Runs the main form's script execution against a fresh SQLite database in the per-test folder
 * that Ambiente prepares. Each test copies the example script, sometimes with text swapped, and
 * most then call Inicia for Main's start-up steps, click Executar and answer the windows that open
 * through Respostas. Results are checked in the stored version, the execution log and where the
 * script file ends up. The last tests call the MD_Distribuicao parser directly, on the example and
 * on malformed scripts.
 */
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Modelo;
using Visao;
using Xunit;

namespace Testes.Roteiro
{
    public class ExecucaoTests : Ambiente
    {
        /// <summary>
        /// A swap pair for CopiaExemplo: pointing the ALTER at a table that does not exist makes
        /// that command fail in SQLite.
        /// </summary>
        private static readonly string[] Falha = { "ALTER TABLE CLIENTE", "ALTER TABLE NAOEXISTE" };

        [Fact]
        public void ExecutarRodaAsDistribuicoesGravaAVersaoEArquivaOScript()
        {
            CopiaExemplo("atualizacao.sql");
            Inicia();
            FO_Principal fo = new FO_Principal();
            using (Respostas respostas = new Respostas(Respostas.Clica("OK")))
                fo.tsb_executar.PerformClick();
            Assert.Equal(2, VersaoGravada());
            Assert.Contains("Versão do banco de dados atualizada para 1", Log());
            Assert.Contains("Versão do banco de dados atualizada para 2", Log());
            Assert.True(File.Exists(_pasta + "Historico/atualizacao.sql"));
            Assert.False(File.Exists(_pasta + "atualizacao.sql"));
            fo.Dispose();
        }

        [Theory]
        [InlineData("Sim", 2)]
        [InlineData("Não", 1)]
        public void DistribuicaoQueFalhaPerguntaSeContaComoExecutada(string resposta, int versao)
        {
            // The first pair removes #MARCO from distribution 2, and the second makes its command
            // fail; the answer to the error dialog decides whether the failed distribution still
            // counts as executed.
            CopiaExemplo("atualizacao.sql", "#DISTRIBUICAO 2 #MARCO", "#DISTRIBUICAO 2", Falha[0], Falha[1]);
            Inicia();
            FO_Principal fo = new FO_Principal();
            Respostas respostas = new Respostas(Respostas.Clica(resposta), Respostas.Clica("OK"));
            fo.tsb_executar.PerformClick();
            // Respostas is disposed before Titulos is read, so no later tick can add to the list.
            respostas.Dispose();
            Assert.Equal("Erro na execução dos scripts", respostas.Titulos[0]);
            Assert.Equal(versao, VersaoGravada());
            Assert.Contains("no such table: NAOEXISTE", Log());
            // Refused: the run stops, the script stays and Executar is enabled again.
            Assert.Equal(resposta == "Não", fo.tsb_executar.Enabled);
            Assert.Equal(resposta == "Não", File.Exists(_pasta + "atualizacao.sql"));
            fo.Dispose();
        }

        [Fact]
        public void MarcoQueFalhaForaDaInstalacaoSegueSemPerguntar()
        {
            CopiaExemplo("atualizacao.sql", Falha[0], Falha[1]);
            Inicia();
            // Storing version 1 and reloading it makes EhInstalacao false; in that case a failing
            // milestone brings up no question.
            MD_GlobalVars.AtualizaVersaoBancoDados(1);
            MD_GlobalVars.CarregaVersaoBancoDados();
            Assert.False(MD_GlobalVars.EhInstalacao);
            FO_Principal fo = new FO_Principal();
            Respostas respostas = new Respostas(Respostas.Clica("OK"));
            fo.tsb_executar.PerformClick();
            respostas.Dispose();
            // Only the information box opens, and the version stays at 1.
            Assert.Equal(new[] { "Informa..." }, respostas.Titulos);
            Assert.Equal(1, VersaoGravada());
            fo.Dispose();
        }

        [Fact]
        public void BarraDeProgressoContaCadaComandoUmaVez()
        {
            CopiaExemplo("atualizacao.sql");
            FO_Principal fo = new FO_Principal();
            // _qtdExecutar is set to 4 by reflection, so one update should move the bar to 25; the
            // test needs neither a connection nor Inicia.
            typeof(FO_Principal).GetField("_qtdExecutar", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(fo, 4m);
            fo.AtualizaValoresTela("CLIENTE", 1);
            Assert.Equal(25, ((ProgressBar)fo.Controls.Find("pgb_progTotal", true)[0]).Value);
            fo.Dispose();
        }

        [Fact]
        public void SairFechaSoDepoisDaConfirmacao()
        {
            CopiaExemplo("atualizacao.sql");
            FO_Principal fo = new FO_Principal();
            fo.Show();
            ToolStripItem sair = ((ToolStrip)fo.Controls.Find("tls_botoes", true)[0]).Items["tsb_sair"];
            // No keeps the form open; Yes then closes and disposes it.
            using (new Respostas(Respostas.Clica("No")))
                sair.PerformClick();
            Assert.True(fo.Visible);
            using (new Respostas(Respostas.Clica("Yes")))
                sair.PerformClick();
            Assert.True(fo.IsDisposed);
        }

        [Fact]
        public void ScriptDoExemploTemDuasDistribuicoesComSeusBlocos()
        {
            CopiaExemplo("atualizacao.sql");
            string msg = "";
            List<MD_Distribuicao> distribuicoes = MD_Distribuicao.CarregaDistribuicoes(_pasta + "atualizacao.sql", ref msg);
            Assert.Equal(2, distribuicoes.Count);
            Assert.False(distribuicoes[0].Marco);
            Assert.True(distribuicoes[1].Marco);
            Assert.Equal("Tabela de clientes", distribuicoes[0].Blocos[0].Titulo);
            Assert.StartsWith("CREATE TABLE CLIENTE", distribuicoes[0].Blocos[0].Comandos[0].Sql);
            // A command keeps its inner line break and loses the trailing semicolon.
            Assert.Equal("INSERT INTO CLIENTE (ID, NOME, TELEFONE)\nVALUES (2, 'Bruno', '5555-0000')", distribuicoes[1].Blocos[1].Comandos[0].Sql);
            // Only commands of distributions above the stored version count: 2 at version 1 and
            // none at version 2.
            MD_GlobalVars.VersaoBancoDados = 1;
            Assert.Equal(2, MD_Distribuicao.QuantidadeComandosExecutar(distribuicoes));
            MD_GlobalVars.VersaoBancoDados = 2;
            Assert.Equal(0, MD_Distribuicao.QuantidadeComandosExecutar(distribuicoes));
        }

        [Theory]
        [InlineData("CREATE TABLE X (ID INTEGER);\n#DISTRIBUICAO 1\n#TITULO X #BEGIN\nSELECT 1;", "antes da primeira")]
        [InlineData("#DISTRIBUICAO 1\nCREATE TABLE X (ID INTEGER);", "não começa com #TITULO")]
        [InlineData("", "nenhuma linha #DISTRIBUICAO")]
        public void ScriptForaDoFormatoNaoPodeSerUsado(string texto, string motivo)
        {
            File.WriteAllText(_pasta + "ruim.sql", texto);
            string msg = "";
            // The loader returns an empty list and gives its reason in msg.
            Assert.Empty(MD_Distribuicao.CarregaDistribuicoes(_pasta + "ruim.sql", ref msg));
            Assert.Contains(motivo, msg);
        }
    }
}
