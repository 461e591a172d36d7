/*
 * Drives the LMMC connection component end to end against a fresh SQLite file per test. It covers
 * the component's tables (DBCONEX, DBLMMC, DBLMMCCFG), the modal Fo_Conexao dialog, the script
 * written to \temp\script.lms and the transfer program started afterwards. ShowModal blocks in its
 * own message loop, so Mostra arms a 50 ms Windows Forms timer that finds the dialog and runs the
 * test's actions inside it. Responde does the same for the message boxes those actions open.
 * Buttons are pressed by raising OnClick through Eventos, and Linhas reads tables back as plain
 * strings.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Landix;
using System.Windows.Forms;
using Testes.Controles;
using Xunit;
using Lmmc = System.Landix.LmmcScript;

namespace Testes.LmmcScript
{
    public class LmmcScriptTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so each test gets its own file name
        /// and sees no other test's rows. Dispose deletes the file after closing the connection.
        /// </summary>
        private readonly string _arquivo = Path.Combine(Path.GetTempPath(), "lmmc_" + Guid.NewGuid().ToString("N") + ".db");
        private readonly Fenvivik_DbConnection _cn;

        private const string Script = @"\temp\script.lms";
        private const string Log = @"\temp\log.txt";

        public LmmcScriptTests()
        {
            // LmmcScript writes its script under \temp of the current drive, as on the device.
            Directory.CreateDirectory(@"\temp");
            _cn = new Ldx_SQLiteConnection("Data Source=" + _arquivo + ";Pooling=false", _arquivo);
            _cn.Open();
        }

        public void Dispose()
        {
            _cn.Dispose();
            File.Delete(_arquivo);
        }

        /// <summary>
        /// The rows of the query, fields joined by spaces and rows by '|'.
        /// </summary>
        private string Linhas(string sql)
        {
            List<string> linhas = new List<string>();
            Fenvivik_DbDataTable dt = _cn.SelectTable(sql);
            // Each field goes through string.Join, so a NULL or empty field shows as nothing; two
            // empty fields give a single space.
            foreach (DataRow r in dt.DataSource.Rows)
                linhas.Add(string.Join(" ", r.ItemArray));
            dt.Dispose();
            return string.Join("|", linhas);
        }

        /// <summary>
        /// Opens the dialog and runs acao on it from a timer, as the user would act on it. The dialog
        /// is then closed with Cancel unless acao gave it a result; a failure inside acao is thrown
        /// once ShowModal has returned.
        /// </summary>
        private static DialogResult Mostra(Lmmc lmmc, Form pai, Action<Fo_Conexao> acao)
        {
            Exception erro = null;
            // A Windows Forms timer ticks on the UI thread inside the loop ShowModal runs, so acao
            // can use the dialog's controls directly.
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                Fo_Conexao f = null;
                // Takes the last visible Fo_Conexao in OpenForms. Until the dialog is shown, the
                // tick just returns and tries again 50 ms later.
                foreach (Form aberto in Application.OpenForms)
                    if (aberto is Fo_Conexao && aberto.Visible)
                        f = (Fo_Conexao)aberto;
                if (f == null)
                    return;
                // The timer stops before acao runs, so acao runs once even if it opens modal boxes
                // of its own.
                t.Stop();
                try { acao(f); }
                catch (Exception e) { erro = e; }
                // Setting DialogResult on a modal form closes it, which lets ShowModal return. A
                // result that acao already set is left as it is.
                if (f.DialogResult == DialogResult.None)
                    f.DialogResult = DialogResult.Cancel;
            };
            t.Start();
            DialogResult r = pai == null ? lmmc.ShowModal() : lmmc.ShowModal(pai);
            t.Dispose();
            if (erro != null)
                throw new Exception("no diálogo: " + erro.Message, erro);
            return r;
        }

        /// <summary>
        /// Answers the next message box (a modal form other than the dialog) and keeps its caption.
        /// </summary>
        private static void Responde(List<string> titulos, DialogResult resposta)
        {
            // Must be armed before the click that opens the box, because that click does not
            // return until the box is closed; the timer then finds the box from inside the box's
            // modal loop.
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    // The first modal form that is not the dialog is taken as the box. The timer
                    // stops, so each call answers exactly one box, and the caption is added to
                    // titulos for the test to check.
                    if (f.Modal && !(f is Fo_Conexao))
                    {
                        t.Stop();
                        titulos.Add(f.Text);
                        f.DialogResult = resposta;
                        return;
                    }
                }
            };
            t.Start();
        }

        private static void Clica(Control botao)
        {
            Eventos.Dispara(botao, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Fills every field the save checks. Across the tests, PABX 0 and phone 33334444 are
        /// dialled as 033334444, profile index 2 becomes LMMProfile 2 and CDPERF 2, and the user '
        /// Ana ' is stored and sent as ana.
        /// </summary>
        private static void Preenche(Fo_Conexao f)
        {
            f.txt_provedor.Text = "provedor";
            f.rdb_pabxsim.Checked = true;
            f.txt_pabx.Text = "0";
            f.txt_fone.Text = "33334444";
            f.txt_Usuario.Text = "discador";
            f.txt_Senha.Text = "senhadisc";
            f.txt_empresa.Text = "ACME";
            f.txt_Servidor.Text = "127.0.0.1";
            f.txt_Porta.Text = "9000";
            f.txt_Secret.Text = "segredo";
            f.cbx_perfil.SelectedIndex = 2;
            f.txt_user.Text = " Ana ";
            f.txt_pass.Text = "senha";
        }

        [Fact]
        public void CriaESemeiaAsTabelasEAtualizaAsConexoes()
        {
            // The first construction creates the three tables and seeds connection 1 named LMMC,
            // with the secret passed in. Constructing again on the same database adds no second
            // row.
            Lmmc lmmc = new Lmmc(_cn, "padrao");
            new Lmmc(_cn);
            Assert.Equal("1 LMMC LMMC", Linhas("SELECT CDCNX, DSCNX, DSEMP FROM DBCONEX"));
            Assert.Equal("1 padrao", Linhas("SELECT CDCNX, SECRET FROM DBLMMC"));
            Assert.Equal("1", Linhas("SELECT CDCNX FROM DBLMMCCFG"));

            lmmc.CodConex = 2;
            lmmc.Fone = "3333";
            lmmc.Porta = "9000";
            lmmc.Secret = "s2";
            lmmc.Server = "127.0.0.1";
            // Connection 2 has no DBLMMC row yet, so the first call adds one and the second
            // changes it. The phone O'4444 checks that a quote in a value is stored as typed.
            // DBLMMCCFG then holds only code 2.
            Assert.True(lmmc.AtualizaConexao());
            lmmc.Fone = "O'4444";
            Assert.True(lmmc.AtualizaConexao());
            Assert.Equal("2 O'4444 9000 s2 127.0.0.1", Linhas("SELECT CDCNX, NUTEL, PORTA, SECRET, SERVER FROM DBLMMC WHERE CDCNX = 2"));
            Assert.Equal("2", Linhas("SELECT CDCNX FROM DBLMMCCFG"));

            lmmc.UserLMMS = "Ana";
            lmmc.SenhaLMMS = "x";
            // Writes the same user and password to every DBLMMC row, here connections 1 and 2.
            lmmc.AtualizaUserPassAllConexoes();
            Assert.Equal("Ana x|Ana x", Linhas("SELECT LMUSER, LMPASS FROM DBLMMC ORDER BY CDCNX"));
        }

        [Fact]
        public void ShowModalCarregaAConexaoPadraoEAQueForEscolhida()
        {
            Lmmc lmmc = new Lmmc(_cn);
            _cn.Execute("INSERT INTO DBCONEX (CDCNX, DSCNX, DSEMP, SERVER, PORTA, SECRET, NUTEL) VALUES (2, 'ACME', 'ACME', 'srv', '7000', 'sec', '5555')");
            // Code 1 is in DBLMMCCFG, so the dialog opens on LMMC with these values. IDPABX 1
            // checks rdb_pabxsim, IDRED 0 and IDSMT 1 set the network and smartphone boxes, and
            // LMUSER 'ANA' is shown as ana.
            _cn.Execute("UPDATE DBLMMC SET PRVD = 'prov', NUTEL = '3333', DIALUS = 'dial', DIALPS = 'dp', DSEMP = 'EMP', SERVER = '127.0.0.1', PORTA = '9000'," +
                        " SECRET = 's1', LMUSER = 'ANA', LMPASS = 'pw', CDPERF = 3, IDPABX = 1, NUPABX = '0', IDRED = 0, IDSMT = 1");

            Assert.Equal(DialogResult.Cancel, Mostra(lmmc, null, f =>
            {
                Assert.Equal("LMMC", f.cbx_conex.Text);
                Assert.Equal("prov 0 3333 dial dp", f.txt_provedor.Text + " " + f.txt_pabx.Text + " " + f.txt_fone.Text + " " + f.txt_Usuario.Text + " " + f.txt_Senha.Text);
                Assert.Equal("EMP 127.0.0.1 9000 s1 ana pw", f.txt_empresa.Text + " " + f.txt_Servidor.Text + " " + f.txt_Porta.Text + " " + f.txt_Secret.Text + " " + f.txt_user.Text + " " + f.txt_pass.Text);
                Assert.True(f.rdb_pabxsim.Checked);
                Assert.False(f.rdb_pabxnao.Checked);
                Assert.Equal(3, f.cbx_perfil.SelectedIndex);
                Assert.False(f.ckb_rede.Checked);
                Assert.True(f.ckb_smartfone.Checked);
                // With no flags set on the component, the network box and the load panel are
                // hidden and the smartphone box is shown.
                Assert.False(f.ckb_rede.Visible);
                Assert.True(f.ckb_smartfone.Visible);
                Assert.False(f.pnl_carga.Visible);

                // A connection with no DBLMMC row takes phone, server, port and secret from DBCONEX.
                f.cbx_conex.Text = "ACME";
                Assert.Equal("5555 srv 7000 sec", f.txt_fone.Text + " " + f.txt_Servidor.Text + " " + f.txt_Porta.Text + " " + f.txt_Secret.Text);
                Assert.Equal("", f.txt_provedor.Text);
                Assert.True(f.rdb_pabxnao.Checked);
            }));
            // ShowModal without an owner form leaves Parent null; the overload that takes a form
            // stores that form in Parent.
            Assert.Null(lmmc.Parent);

            // These flags show the load panel with rdb_completa chosen, show the network box, and
            // hide and clear the smartphone box.
            lmmc.CargaAtualizacao = true;
            lmmc.Liberacheckrede = true;
            lmmc.LiberacheckSmartFone = false;
            lmmc.SmartFoneSempreAtivo = false;
            using (Form pai = new Form())
            {
                Mostra(lmmc, pai, f =>
                {
                    Assert.True(f.pnl_carga.Visible);
                    Assert.True(f.rdb_completa.Checked);
                    Assert.True(f.ckb_rede.Visible);
                    Assert.False(f.ckb_smartfone.Visible);
                    Assert.False(f.ckb_smartfone.Checked);
                });
                Assert.Same(pai, lmmc.Parent);
            }
        }

        [Fact]
        public void GravaSalvaOQueFoiDigitadoETornaAConexaoPadrao()
        {
            Lmmc lmmc = new Lmmc(_cn);
            _cn.Execute("INSERT INTO DBCONEX (CDCNX, DSCNX, DSEMP) VALUES (2, 'ACME', 'ACME')");
            Mostra(lmmc, null, f =>
            {
                f.cbx_conex.Text = "ACME";
                Preenche(f);
                // The second save changes the row the first save added. The trailing space of
                // 'O'Neil ' is trimmed and the quote is kept, and the saved connection becomes the
                // default in DBLMMCCFG.
                Clica(f.btn_gravar);
                f.txt_provedor.Text = "O'Neil ";
                Clica(f.btn_gravar);
            });
            // Fields in query order: profile 2, PABX yes (1) with number 0, network 0, smartphone
            // 0, and the user trimmed and lowercased.
            Assert.Equal("2 2 senhadisc discador ACME 1 0 0 0 33334444 senha 9000 O'Neil segredo 127.0.0.1 ana",
                         Linhas("SELECT CDCNX, CDPERF, DIALPS, DIALUS, DSEMP, IDPABX, NUPABX, IDRED, IDSMT, NUTEL, LMPASS, PORTA, PRVD, SECRET, SERVER, LMUSER FROM DBLMMC WHERE CDCNX = 2"));
            Assert.Equal("2", Linhas("SELECT CDCNX FROM DBLMMCCFG"));
        }

        [Fact]
        public void GravaRecusaOCampoEmBrancoEMostraASuaAba()
        {
            Lmmc lmmc = new Lmmc(_cn);
            List<string> titulos = new List<string>();
            Mostra(lmmc, null, f =>
            {
                // The second tab is selected first, so the test can see the save switch back to
                // the tab that holds the blank field.
                f.tbc_transmissao.SelectedIndex = 1;
                Responde(titulos, DialogResult.OK);
                Clica(f.btn_gravar);
                Assert.Equal(0, f.tbc_transmissao.SelectedIndex);

                Preenche(f);
                // A field holding only a space counts as blank.
                f.txt_pabx.Text = " ";
                Responde(titulos, DialogResult.OK);
                Clica(f.btn_gravar);
                Assert.Equal(0, f.tbc_transmissao.SelectedIndex);

                f.txt_pabx.Text = "0";
                // The port field is on the second tab, so a blank port selects that tab.
                f.txt_Porta.Text = "";
                Responde(titulos, DialogResult.OK);
                Clica(f.btn_gravar);
                Assert.Equal(1, f.tbc_transmissao.SelectedIndex);
            });
            Assert.Equal(new[] { "Alerta...", "Alerta...", "Alerta..." }, titulos);
            // Nothing was saved: row 1 still has empty PRVD and PORTA, which Linhas joins into one
            // space.
            Assert.Equal(" ", Linhas("SELECT PRVD, PORTA FROM DBLMMC"));
        }

        /// <summary>
        /// Saves the typed settings, writes the script and starts the transfer program (Conectar),
        /// and returns the script written.
        /// </summary>
        private static string[] Conecta(Fo_Conexao f)
        {
            // Deleting the file first makes sure the lines read back were written by this click.
            File.Delete(Script);
            Clica(f.btn_ok);
            return File.ReadAllLines(Script);
        }

        private static string[] Retornos(Fo_Conexao f)
        {
            // Every script starts with these four lines: the log path, then the window handles of
            // the three hidden result buttons, each followed by 245.
            return new[] { "LogFile " + Log,
                           "OnFail " + f.btn_lmmc_Fail.Handle.ToInt32() + " 245",
                           "OnSuccess " + f.btn_lmmc_ok.Handle.ToInt32() + " 245",
                           "OnCancel " + f.btn_lmmc_Cancel.Handle.ToInt32() + " 245" };
        }

        [Fact]
        public void ScriptDeCargaEDescargaDiscaEEnviaAntesDeBuscar()
        {
            Lmmc lmmc = new Lmmc(_cn);
            lmmc.TpConex = Lmmc.TpConexao.CargaDescarga;
            lmmc.ComplementoLoginProvedor = "@prov";
            lmmc.PathCarga = @"\dados\";
            lmmc.FileCarga = "carga.txt";
            lmmc.PathDescarga = @"\envio\";
            lmmc.FileDescarga = "descarga.txt";
            Mostra(lmmc, null, f =>
            {
                Preenche(f);
                List<string> esperado = new List<string>(Retornos(f));
                // Dial-up comes first: profile, PABX number plus phone, user plus
                // ComplementoLoginProvedor, password, then RasDial. After connecting and the time
                // sync, the upload is sent before the download is fetched and deleted, and the
                // line is hung up last.
                esperado.AddRange(new[] { "LMMProfile 2", "RASPHONENUMBER 033334444", "RASUSERNAME discador@prov", "RASPASSWORD senhadisc", "RasDial",
                                          "LMMConnect ACME 127.0.0.1 9000 segredo ana senha", "LMMTimeSync",
                                          @"LMMSend \envio\descarga.txt UPLOAD: descarga.txt",
                                          @"LMMGetIfExists DOWNLOAD: carga.txt \dados\carga.txt",
                                          "LMMDel DOWNLOAD: carga.txt", "LMMQUIT", "RasDisconnect" });
                Assert.Equal(esperado, Conecta(f));
            });
        }

        [Fact]
        public void ScriptDeExecucaoComARedeSempreAtivaNaoDisca()
        {
            Lmmc lmmc = new Lmmc(_cn);
            lmmc.TpConex = Lmmc.TpConexao.Execucao;
            lmmc.Liberacheckrede = true;
            lmmc.Flag = 7;
            lmmc.Alias = "PEDIDOS";
            lmmc.PathImput = @"\in\";
            lmmc.FileImput = "entrada.txt";
            lmmc.PathOutput = @"\out\";
            lmmc.Fileoutput = "saida.txt";
            Mostra(lmmc, null, f =>
            {
                Preenche(f);
                // With the network box checked, no dial-up lines and no RasDisconnect are written.
                // LMMEXEC takes Flag, Alias and the input and output paths.
                f.ckb_rede.Checked = true;
                List<string> esperado = new List<string>(Retornos(f));
                esperado.AddRange(new[] { "LMMConnect ACME 127.0.0.1 9000 segredo ana senha", "LMMTimeSync",
                                          @"LMMEXEC 7 PEDIDOS \in\entrada.txt \out\saida.txt", "LMMQUIT" });
                Assert.Equal(esperado, Conecta(f));
            });
        }

        [Fact]
        public void CadaModoEscreveOsSeusComandos()
        {
            Lmmc lmmc = new Lmmc(_cn);
            lmmc.CargaAtualizacao = true;
            lmmc.PathCarga = @"\dados\";
            lmmc.FileCarga = "carga.txt";
            lmmc.PathCargaAtualiza = @"\atual\";
            lmmc.FileCargaAtualiza = "parcial.txt";
            lmmc.PathDescarga = @"\envio\";
            lmmc.FileDescarga = "descarga.txt";
            lmmc.FileUpgrade = "sistema.cab";
            List<string> titulos = new List<string>();
            Mostra(lmmc, null, f =>
            {
                Preenche(f);
                // Through a smartphone only the profile and RasDial are written for the dial-up.
                f.ckb_smartfone.Checked = true;
                // rdb_atualizacao makes a Carga fetch the partial file from PathCargaAtualiza
                // instead of the full one.
                f.rdb_atualizacao.Checked = true;
                lmmc.TpConex = Lmmc.TpConexao.Carga;
                string[] linhas = Conecta(f);
                Assert.Equal(new[] { "LMMProfile 2", "RasDial" }, new[] { linhas[4], linhas[5] });
                Assert.Equal(new[] { @"LMMGetIfExists DOWNLOAD: parcial.txt \atual\parcial.txt", "LMMDel DOWNLOAD: parcial.txt", "LMMQUIT" },
                             new[] { linhas[8], linhas[9], linhas[10] });

                lmmc.TpConex = Lmmc.TpConexao.Descarga;
                Assert.Equal(@"LMMSend \envio\descarga.txt UPLOAD: descarga.txt", Conecta(f)[8]);
                lmmc.TpConex = Lmmc.TpConexao.Atualizacao;
                Assert.Equal("LMMGetUpgrade DOWNLOAD: sistema.cab", Conecta(f)[8]);

                // An unknown mode stops the script after the time sync, with an error.
                lmmc.TpConex = Lmmc.TpConexao.None;
                Responde(titulos, DialogResult.OK);
                linhas = Conecta(f);
                Assert.Equal("LMMTimeSync", linhas[linhas.Length - 1]);
            });
            // The None mode's error box is the only box answered in this test.
            Assert.Equal(new[] { "Erro..." }, titulos);
        }

        [Fact]
        public void ConectarIniciaOProgramaDeTransferencia()
        {
            Lmmc lmmc = new Lmmc(_cn);
            lmmc.TpConex = Lmmc.TpConexao.Atualizacao;
            lmmc.FileUpgrade = "sistema.cab";
            File.Delete(Log);
            string[] script = null;
            Mostra(lmmc, null, f =>
            {
                Preenche(f);
                script = Conecta(f);
            });
            // The stand-in reads the script it is given and copies it to the script's LogFile.
            for (int i = 0; i < 200 && !(File.Exists(Log) && File.ReadAllLines(Log).Length == script.Length); i++)
                System.Threading.Thread.Sleep(100);
            Assert.Equal(script, File.ReadAllLines(Log));
        }

        [Fact]
        public void SemOProgramaDeTransferenciaAvisaONaoIniciado()
        {
            Lmmc lmmc = new Lmmc(_cn);
            lmmc.TpConex = Lmmc.TpConexao.Atualizacao;
            // The program is looked for next to the component's assembly; renaming it there makes
            // the start fail.
            string programa = Path.Combine(Path.GetDirectoryName(typeof(Lmmc).Assembly.Location), "lmmcscrnet.exe");
            List<string> titulos = new List<string>();
            File.Move(programa, programa + ".fora");
            try
            {
                Mostra(lmmc, null, f =>
                {
                    Preenche(f);
                    Responde(titulos, DialogResult.OK);
                    Clica(f.btn_ok);
                });
            }
            finally
            {
                // The program is put back even when the test fails, so later tests can start it.
                File.Move(programa + ".fora", programa);
            }
            Assert.Equal(new[] { "Erro..." }, titulos);
        }

        private class Registra : Lmmc
        {
            /// <summary>
            /// Each overridden callback records its name here instead of doing its normal work.
            /// </summary>
            public List<string> Chamados = new List<string>();
            public Registra(Fenvivik_DbConnection cn) : base(cn) { }
            public override void OnSucessoCargaDescarga() { Chamados.Add("OnSucessoCargaDescarga"); }
            public override void OnSucessoDescarga() { Chamados.Add("OnSucessoDescarga"); }
            public override void OnSucessoUpgrade() { Chamados.Add("OnSucessoUpgrade"); }
            public override void OnSucessoCarga() { Chamados.Add("OnSucessoCarga"); }
            public override void OnSucessoExecucao() { Chamados.Add("OnSucessoExecucao"); }
            public override void OnFalhaCargaDescarga() { Chamados.Add("OnFalhaCargaDescarga"); }
            public override void OnFalhaDescarga() { Chamados.Add("OnFalhaDescarga"); }
            public override void OnFalhaUpgrade() { Chamados.Add("OnFalhaUpgrade"); }
            public override void OnFalhaCarga() { Chamados.Add("OnFalhaCarga"); }
            public override void OnFalhaExecucao() { Chamados.Add("OnFalhaExecucao"); }
            public override void OnCancelaCargaDescarga() { Chamados.Add("OnCancelaCargaDescarga"); }
            public override void OnCancelaDescarga() { Chamados.Add("OnCancelaDescarga"); }
            public override void OnCancelaUpgrade() { Chamados.Add("OnCancelaUpgrade"); }
            public override void OnCancelaCarga() { Chamados.Add("OnCancelaCarga"); }
            public override void OnCancelaExecucao() { Chamados.Add("OnCancelaExecucao"); }
        }

        [Fact]
        public void OsBotoesEscondidosDespachamParaOModo()
        {
            Registra lmmc = new Registra(_cn);
            Mostra(lmmc, null, f =>
            {
                // Enum.GetValues returns the modes in order of their values. Each mode is set,
                // then the three hidden buttons are clicked in turn.
                foreach (Lmmc.TpConexao modo in Enum.GetValues(typeof(Lmmc.TpConexao)))
                {
                    lmmc.TpConex = modo;
                    Clica(f.btn_lmmc_ok);
                    Clica(f.btn_lmmc_Fail);
                    Clica(f.btn_lmmc_Cancel);
                }
            });
            // Five modes times three buttons: Atualizacao dispatches to the Upgrade callbacks, and
            // None adds no entry.
            Assert.Equal(new[] { "OnSucessoCarga", "OnFalhaCarga", "OnCancelaCarga",
                                 "OnSucessoDescarga", "OnFalhaDescarga", "OnCancelaDescarga",
                                 "OnSucessoCargaDescarga", "OnFalhaCargaDescarga", "OnCancelaCargaDescarga",
                                 "OnSucessoUpgrade", "OnFalhaUpgrade", "OnCancelaUpgrade",
                                 "OnSucessoExecucao", "OnFalhaExecucao", "OnCancelaExecucao" }, lmmc.Chamados);
        }

        [Fact]
        public void OResultadoFechaODialogoOuDeixaRepetir()
        {
            Lmmc lmmc = new Lmmc(_cn);
            string descarga = Path.Combine(Path.GetTempPath(), "descarga_" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(descarga, "x");
            // The upload file exists before the click, so its removal can be seen.
            lmmc.PathDescarga = Path.GetDirectoryName(descarga) + Path.DirectorySeparatorChar;
            lmmc.FileDescarga = Path.GetFileName(descarga);
            lmmc.TpConex = Lmmc.TpConexao.Descarga;
            // A success in Descarga closes the dialog with OK and deletes the file that was sent.
            Assert.Equal(DialogResult.OK, Mostra(lmmc, null, f => Clica(f.btn_lmmc_ok)));
            Assert.False(File.Exists(descarga));

            List<string> titulos = new List<string>();
            lmmc.TpConex = Lmmc.TpConexao.Carga;
            Assert.Equal(DialogResult.Abort, Mostra(lmmc, null, f =>
            {
                // Cancel in Carga asks for confirmation; answering Yes keeps the dialog open
                // (DialogResult None) for another try. A failure answered No closes the dialog
                // with Abort.
                Responde(titulos, DialogResult.Yes);
                Clica(f.btn_lmmc_Cancel);
                Assert.Equal(DialogResult.None, f.DialogResult);
                Responde(titulos, DialogResult.No);
                Clica(f.btn_lmmc_Fail);
            }));
            Assert.Equal(new[] { "Confirma...", "Confirma..." }, titulos);
        }
    }
}
