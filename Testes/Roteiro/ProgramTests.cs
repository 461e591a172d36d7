/*
 * Drives the application's entry point and its connection and configuration steps from tests. Each
 * window that opens is answered by a handler given to Respostas, and the test then checks the
 * titles seen, the files left in the folder and the global state. The handlers run in the order
 * the windows appear, and each test expects one title per handler. ChamaProgram reaches private
 * steps of the program by name. The last test ties FO_ConfigBanco, which writes ldxbd.cfg, to
 * LeConfiguracao, which reads it back.
 */
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Modelo;
using Persistencia;
using Visao;
using Xunit;
using BANCO = System.Landix.Fenvivik_Enum.BANCO;

namespace Testes.Roteiro
{
    public class ProgramTests : Ambiente
    {
        /// <summary>
        /// Main ends with Application.Exit, whose quit message is taken off the queue here so the
        /// windows of later tests stay open.
        /// </summary>
        private static void Main()
        {
            // Passing null as the argument array fits only an entry point without parameters,
            // since Invoke throws for a Main that takes arguments.
            typeof(FO_Principal).Assembly.EntryPoint.Invoke(null, null);
            Application.DoEvents();
        }

        [Fact]
        public void MainDeixaOScriptDoBancoEAbreOFormulario()
        {
            CopiaExemplo("atualiza_SQLITE.sql");
            CopiaExemplo("atualiza_FIREBIRD.sql");
            Respostas respostas = new Respostas(f => f.Close());
            Main();
            respostas.Dispose();
            Assert.Equal(new[] { "Execução de Scripts" }, respostas.Titulos);
            // Of the two scripts copied in, only the SQLite one is still in the folder after Main.
            Assert.Equal(new[] { "atualiza_SQLITE.sql" }, Directory.GetFiles(_pasta, "*.sql").Select(Path.GetFileName));
            Assert.True(Directory.Exists(_pasta + "Historico"));
            Assert.Contains("Entrou no sistema", Log());
            Assert.Contains("Saiu do sistema", Log());
            Assert.Equal(0, MD_GlobalVars.VersaoBancoDados);
            Assert.True(MD_GlobalVars.EhInstalacao);
        }

        [Fact]
        public void SemCfgESemConfigBDAvisaEPara()
        {
            File.Delete(_pasta + "ldxbd.cfg");
            CopiaExemplo("atualizacao.sql");
            Respostas respostas = new Respostas(Respostas.Clica("OK"));
            Main();
            respostas.Dispose();
            Assert.Equal(new[] { "Alerta..." }, respostas.Titulos);
            // No Log folder was created, so Main stopped at the alert before logging anything,
            // unlike the first test, whose log records entering and leaving.
            Assert.False(Directory.Exists(_pasta + "Log"));
        }

        [Fact]
        public void ConexaoQueFalhaMostraOErroAConfiguracaoETentaDeNovo()
        {
            EscreveCfg("SQLITE", _pasta + "naoexiste/banco.db");
            // The handlers answer in order: OK on the connection error, Yes to open the
            // configuration, then they point txt_database at a reachable file and confirm, so the
            // retry succeeds.
            Respostas respostas = new Respostas(Respostas.Clica("OK"), Respostas.Clica("Yes"), f =>
            {
                f.Controls.Find("txt_database", true)[0].Text = _pasta + "banco.db";
                Respostas.Clica("OK")(f);
            });
            bool conectou = (bool)ChamaProgram("ConectarBancoDados");
            respostas.Dispose();
            Assert.Equal(new[] { "Erro...", "Confirma...", "Configuração do Banco de Dados" }, respostas.Titulos);
            Assert.True(conectou);
            Assert.True(Conexao.Connection.IsOpen);
            // The path typed into the form is saved to ldxbd.cfg.
            Assert.Contains("Database=" + _pasta + "banco.db", File.ReadAllText(_pasta + "ldxbd.cfg"));
        }

        [Fact]
        public void ConexaoQueFalhaDeNovoDepoisDaConfiguracaoAvisaEPerguntaDeNovo()
        {
            EscreveCfg("SQLITE", _pasta + "naoexiste/banco.db");
            // Here the form is confirmed unchanged, the second connection fails again, and
            // answering No to the second question ends the loop with false.
            Respostas respostas = new Respostas(Respostas.Clica("OK"), Respostas.Clica("Yes"), Respostas.Clica("OK"), Respostas.Clica("OK"), Respostas.Clica("No"));
            bool conectou = (bool)ChamaProgram("ConectarBancoDados");
            respostas.Dispose();
            Assert.Equal(new[] { "Erro...", "Confirma...", "Configuração do Banco de Dados", "Erro...", "Confirma..." }, respostas.Titulos);
            Assert.False(conectou);
        }

        [Fact]
        public void SemCfgOConfigBDRecebeOCaminhoDoArquivoInteiroMesmoComEspacos()
        {
            MD_GlobalVars.PathAplicacao = _pasta + "com espaco/";
            Directory.CreateDirectory(MD_GlobalVars.PathAplicacao);
            // a ConfigBD.exe that writes its arguments one per line and cancels
            File.WriteAllText(MD_GlobalVars.PathAplicacao + "ConfigBD.exe", "#!/bin/sh\nprintf '%s\\n' \"$@\" > \"$(dirname \"$0\")/argumentos\"\nexit 1\n");
            // The script can run only once chmod has finished marking it executable, hence
            // WaitForExit; this test needs /bin/sh and chmod.
            Process.Start("chmod", "+x \"" + MD_GlobalVars.PathAplicacao + "ConfigBD.exe\"").WaitForExit();
            Assert.False((bool)ChamaProgram("VerificaConfiguracao"));
            // printf writes each argument on its own line, so a path split at its space would show
            // up as two lines instead of one.
            Assert.Equal(new[] { "/na", MD_GlobalVars.PathAplicacao + "ldxbd.cfg" }, File.ReadAllLines(MD_GlobalVars.PathAplicacao + "argumentos"));
        }

        [Fact]
        public void ConfigBancoGravaOCfgQueOMainLe()
        {
            File.Delete(_pasta + "ldxbd.cfg");
            FO_ConfigBanco fo = new FO_ConfigBanco(MD_Enumerator.TPAcaoConfigBanco.CADASTRAR);
            ((ComboBox)fo.Controls.Find("cmb_banco", true)[0]).SelectedItem = "INTERBASE";
            fo.Controls.Find("txt_server", true)[0].Text = "127.0.0.1";
            fo.Controls.Find("txt_database", true)[0].Text = "/tmp/exemplo.fdb";
            fo.Controls.Find("txt_usuario", true)[0].Text = "SYSDBA";
            fo.Controls.Find("txt_senha", true)[0].Text = "masterkey";
            // Show comes before PerformClick because a WinForms button on a hidden form can't be
            // selected, and PerformClick then does nothing.
            fo.Show();
            Respostas.Botao(fo, "OK").PerformClick();
            Assert.Equal(DialogResult.OK, fo.DialogResult);
            fo.Fechar();
            // The password is kept out of the file as plain text, yet LeConfiguracao still gets
            // masterkey back.
            Assert.DoesNotContain("masterkey", File.ReadAllText(_pasta + "ldxbd.cfg"));

            ChamaProgram("LeConfiguracao");
            // The INTERBASE choice in the form is read back as BANCO.FIREBIRD, and dialect 3 comes
            // in though the form never set it.
            Assert.Equal(BANCO.FIREBIRD, Conexao.IdfBanco);
            Assert.Equal("127.0.0.1", Conexao.FirebirdStringConnection.Server);
            Assert.Equal("/tmp/exemplo.fdb", Conexao.FirebirdStringConnection.Database);
            Assert.Equal("SYSDBA", Conexao.FirebirdStringConnection.User);
            Assert.Equal("masterkey", Conexao.FirebirdStringConnection.Password);
            Assert.Equal(3, Conexao.FirebirdStringConnection.Dialect);

            fo = new FO_ConfigBanco(MD_Enumerator.TPAcaoConfigBanco.VISUALIZAR);
            // A form opened only to view shows the saved engine and the decoded password.
            Assert.Equal("INTERBASE", fo.Controls.Find("cmb_banco", true)[0].Text);
            Assert.Equal("masterkey", fo.Controls.Find("txt_senha", true)[0].Text);
            fo.Fechar();
        }
    }
}
