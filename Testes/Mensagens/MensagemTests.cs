/*
 * Tests the message component over a fresh SQLite file per test that holds the calling
 * application's tables. It covers the inbox DBMSG, the outbox DBMSGSD the component creates, the
 * modal windows that list, compose, edit and read messages, the counters, and the export of the
 * outbox. UI tests queue steps with Em, each keyed by a form Name or a message box caption, then
 * call Abre. Abre's timer runs each step once its form is the newest visible one, and closes
 * everything when a step fails or time runs out. Saida and Coluna turn the outbox table and the
 * list grid into strings.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Landix;
using System.Windows.Forms;
using Testes.Controles;
using Xunit;

namespace Testes.Mensagens
{
    public class MensagemTests : IDisposable
    {
        private readonly string _arquivo = Path.Combine(Path.GetTempPath(), "mensagens_" + Guid.NewGuid().ToString("N") + ".db");
        private readonly Fenvivik_DbConnection _cn;
        private readonly Mensagem _msg;
        /// <summary>
        /// Steps run strictly in queue order: a step waits until the newest visible form matches
        /// the head of the queue. If the wrong form shows, the queue stays stuck until the time
        /// limit, and Abre then fails on the steps left.
        /// </summary>
        private readonly Queue<KeyValuePair<string, Action<Form>>> _passos = new Queue<KeyValuePair<string, Action<Form>>>();
        /// <summary>
        /// Set by a failing step on the UI thread. The next tick sees it and starts closing the
        /// open forms, and Abre rethrows it.
        /// </summary>
        private Exception _erro;
        /// <summary>
        /// Added to each GravaSaida row's DTMSG, so rows written in one test get distinct, rising
        /// values.
        /// </summary>
        private int _seq;

        public MensagemTests()
        {
            _cn = new Ldx_SQLiteConnection("Data Source=" + _arquivo + ";Pooling=false", _arquivo);
            _cn.Open();
            // The calling application's tables: this device's seller ANA (DBCFG) is a VENDEDOR,
            // whose parent role is GERENTE (BRUNO); one general and one client message arrived.
            foreach (string sql in new[] {
                "CREATE TABLE DBEQP (CDVEND VARCHAR(10), DSVEND VARCHAR(40), CDFUNC INTEGER)",
                "CREATE TABLE DBFNC (CDFNC INTEGER, DSFUNC VARCHAR(40), CDFCSP INTEGER, IDFUNC VARCHAR(1))",
                "CREATE TABLE DBCFG (CDVEND VARCHAR(10))",
                "CREATE TABLE DBUS (CDUSU VARCHAR(10), DSUSU VARCHAR(40))",
                "CREATE TABLE DBCL (CDCL VARCHAR(10), DSRAZ VARCHAR(50), CDVEND VARCHAR(10))",
                "CREATE TABLE DBMSG (CDMSG INTEGER, IDCL VARCHAR(1), CDCL VARCHAR(10), DSFROM VARCHAR(40), CDVEND VARCHAR(10), DSFNC VARCHAR(40), DTMSG INTEGER, DSMSG VARCHAR(1000), IDLID VARCHAR(1))",
                "INSERT INTO DBFNC VALUES (1, 'GERENTE', 0, 'G')",
                "INSERT INTO DBFNC VALUES (2, 'VENDEDOR', 1, 'V')",
                "INSERT INTO DBEQP VALUES ('10', 'ANA', 2)",
                "INSERT INTO DBEQP VALUES ('20', 'BRUNO', 1)",
                "INSERT INTO DBCFG VALUES ('10')",
                "INSERT INTO DBUS VALUES ('7', 'CARLA')",
                "INSERT INTO DBCL VALUES ('55', 'MERCADO SOL', '10')",
                "INSERT INTO DBMSG VALUES (1, '0', '0', 'BRUNO', '10', 'GERENTE', 1700000000, 'REUNIAO AS 8', '0')",
                "INSERT INTO DBMSG VALUES (2, '1', '55', 'BRUNO', '10', 'GERENTE', 1700000100, 'COBRAR TITULO', '1')" })
                _cn.Execute(sql);
            _msg = new Mensagem(_cn);
            // Off by default. Only the reading test turns it on, because then closing the window
            // while a message is unread brings an alert.
            _msg.ValidaMensagensNLidas = false;
        }

        public void Dispose()
        {
            _cn.Dispose();
            File.Delete(_arquivo);
        }

        /// <summary>
        /// Queues a step to run on the form whose Name (or caption, for message boxes) is given,
        /// once it is the newest visible form.
        /// </summary>
        private void Em(string forma, Action<Form> passo)
        {
            _passos.Enqueue(new KeyValuePair<string, Action<Form>>(forma, passo));
        }

        /// <summary>
        /// Opens the message window and plays the queued steps. After a failed step,
        /// or 20 s, whatever is open is closed, so no modal dialog is left waiting.
        /// </summary>
        private void Abre(Mensagem.TPMensagem tipo, Mensagem.TPFiltro filtro)
        {
            DateTime limite = DateTime.Now.AddSeconds(20);
            Timer t = new Timer();
            t.Interval = 50;
            t.Tick += delegate
            {
                Form topo = null;
                // The last visible form in OpenForms is taken as the newest one, the form on top.
                foreach (Form f in Application.OpenForms)
                    if (f.Visible) topo = f;
                if (topo == null) return;
                if (_erro != null || DateTime.Now > limite)
                {
                    // Turned off so the unread check cannot keep the window open while everything
                    // is being shut down.
                    _msg.ValidaMensagensNLidas = false;
                    // Each tick closes only the top form; the timer keeps running, so later ticks
                    // close the rest down to the message window and ShowModal returns.
                    topo.DialogResult = DialogResult.Cancel;
                    return;
                }
                if (_passos.Count == 0 || (topo.Name != _passos.Peek().Key && topo.Text != _passos.Peek().Key)) return;
                // Run from the message loop, not in the tick: Mono fires no timer while its own
                // tick is running, and a step may open a modal dialog.
                Action<Form> passo = _passos.Dequeue().Value;
                topo.BeginInvoke((MethodInvoker)delegate
                {
                    try { passo(topo); }
                    catch (Exception e) { _erro = e; }
                });
            };
            t.Start();
            _msg.ShowMensagemModal(tipo, filtro);
            t.Dispose();
            // A step's failure is reported before the check that every queued step ran.
            if (_erro != null) throw new Exception("passo falhou", _erro);
            Assert.Empty(_passos);
        }

        private static T C<T>(Form f, string nome) where T : Control
        {
            // Searches nested controls too. A missing name throws, which fails the step.
            return (T)f.Controls.Find(nome, true)[0];
        }

        private static void Clica(Form f, string botao)
        {
            Eventos.Dispara(C<Control>(f, botao), "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// The values the message list shows in the column bound to the field given.
        /// </summary>
        private static string Coluna(Form f, string campo)
        {
            List<string> r = new List<string>();
            // Matches the column by its DataPropertyName, not its header, and skips the grid's
            // new-entry row. Values are joined by '|'.
            foreach (DataGridViewRow l in C<DataGridView>(f, "dtg_mensagem").Rows)
                foreach (DataGridViewCell c in l.Cells)
                    if (!l.IsNewRow && c.OwningColumn.DataPropertyName == campo) r.Add(Convert.ToString(c.Value));
            return string.Join("|", r);
        }

        private static void Linha(Form f, int linha)
        {
            DataGridView dgv = C<DataGridView>(f, "dtg_mensagem");
            // Making a cell of the row current selects that row for the edit and delete buttons.
            dgv.CurrentCell = dgv[0, linha];
        }

        /// <summary>
        /// The text of a message box (Mono's MessageBoxForm keeps it in msgbox_text).
        /// </summary>
        private static string Texto(Form caixa)
        {
            return (string)caixa.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(caixa);
        }

        private string Saida(string campos)
        {
            Fenvivik_DbDataTable dt = _cn.SelectTable("SELECT " + campos + " FROM DBMSGSD ORDER BY CDMSG");
            List<string> r = new List<string>();
            // Walks the table with Next from the first row; an empty table gives an empty string.
            // Fields are joined by '|' and rows by ';', in CDMSG order.
            for (bool ok = dt.RecordCount > 0; ok; ok = dt.Next())
            {
                List<string> l = new List<string>();
                foreach (string campo in campos.Split(','))
                    l.Add(dt.FieldByName(campo.Trim()).AsString);
                r.Add(string.Join("|", l));
            }
            dt.Dispose();
            return string.Join(";", r);
        }

        private void GravaSaida(string idscl, string cdcl, string dsmsg)
        {
            // Each row goes from code 10 to code 20 (BRUNO), with function G and CDFNC 1.
            _cn.Execute("INSERT INTO DBMSGSD (IDSCL, CDCL, IDFNC, CDTO, CDFROM, CDFNC, DSMSG, DTMSG, DSCL, DSUSU, IDPCK) VALUES ('"
                        + idscl + "', '" + cdcl + "', 'G', '20', '10', 1, '" + dsmsg + "', " + (1700000000 + ++_seq) + ", '', 'BRUNO', '1')");
        }

        [Fact]
        public void JanelaListaAsMensagensDoTipoEscolhido()
        {
            List<string> vistas = new List<string>();
            Em("Fo_Mensagem", f =>
            {
                // The general inbox shows message 1, about MENSAGEM GERAL and not read. The client
                // inbox shows message 2, about MERCADO SOL and read. The general outbox is empty.
                vistas.Add(Coluna(f, "SOBRE") + " " + Coluna(f, "LIDA"));
                C<RadioButton>(f, "rdb_ent_cliente").Checked = true;
                vistas.Add(Coluna(f, "SOBRE") + " " + Coluna(f, "LIDA"));
                C<RadioButton>(f, "rdb_sai_geral").Checked = true;
                vistas.Add(Coluna(f, "SOBRE"));
                f.Close();
            });
            Abre(Mensagem.TPMensagem.ENT_GERAL, Mensagem.TPFiltro.NONE);
            Assert.Equal(new[] { "MENSAGEM GERAL NÃO", "MERCADO SOL SIM", "" }, vistas);

            // About a client: only that client's messages.
            _msg.CodigoClienteSelecionado = "99";
            Em("Fo_Mensagem", f => { vistas.Add(Coluna(f, "SOBRE")); f.Close(); });
            Abre(Mensagem.TPMensagem.ENT_CLIENTE, Mensagem.TPFiltro.CLIENTE);
            // Client 99 has no messages, so the list is empty.
            Assert.Equal("", vistas[3]);
        }

        [Fact]
        public void CompoeMensagemGravaNaSaidaERecusaTextoVazio()
        {
            string lista = null, alerta = null;
            Em("Fo_Mensagem", f => Clica(f, "btn_incluir"));
            Em("Fo_MensagemExec", f =>
            {
                C<ComboBox>(f, "cbx_funcao").SelectedIndex = 1;
                // Index 1 is GERENTE, whose only member is BRUNO. The text of two spaces is
                // refused as blank.
                C<TextBox>(f, "txt_obs").Text = "  ";
                Clica(f, "btn_ok");
            });
            // Saida is read while the alert is open; its empty result shows nothing was saved
            // before the text was filled in.
            Em("Alerta...", f => { alerta = Texto(f) + Saida("CDMSG"); f.DialogResult = DialogResult.OK; });
            Em("Fo_MensagemExec", f =>
            {
                C<TextBox>(f, "txt_obs").Text = "VISITAR LOJA";
                Clica(f, "btn_ok");
            });
            Em("Fo_Mensagem", f => { lista = Coluna(f, "PARA") + " " + Coluna(f, "FUNCAO"); f.Close(); });
            Abre(Mensagem.TPMensagem.SAID_GERAL, Mensagem.TPFiltro.NONE);
            Assert.Equal("Campo em Branco [Corpo da Mensagem!]!", alerta);
            Assert.Equal("BRUNO GERENTE", lista);
            // The saved row is general (IDSCL 0, CDCL 0), to function G and code 20, with CDFROM
            // 0, CDFNC 1, user BRUNO and IDPCK 1.
            Assert.Equal("0|0|G|20|0|1|VISITAR LOJA|BRUNO|1", Saida("IDSCL, CDCL, IDFNC, CDTO, CDFROM, CDFNC, DSMSG, DSUSU, IDPCK"));

            // About the selected client, to the users: listed under the client outbox.
            _msg.CodigoClienteSelecionado = "55";
            _msg.DescricaoClienteSelecionado = "MERCADO SOL";
            Em("Fo_Mensagem", f => Clica(f, "btn_incluir"));
            Em("Fo_MensagemExec", f =>
            {
                // With a client selected, the client box starts checked.
                Assert.True(C<CheckBox>(f, "ckb_cliente").Checked);
                // Index 0 sends to the users in DBUS, so the recipient is CARLA with code 7 and
                // function U.
                C<ComboBox>(f, "cbx_funcao").SelectedIndex = 0;
                C<TextBox>(f, "txt_obs").Text = "PEDIDO NOVO";
                Clica(f, "btn_ok");
            });
            Em("Fo_Mensagem", f => { lista = Coluna(f, "SOBRE") + " " + Coluna(f, "PARA"); f.Close(); });
            Abre(Mensagem.TPMensagem.SAID_GERAL, Mensagem.TPFiltro.NONE);
            Assert.Equal("MERCADO SOL CARLA", lista);
            // Rows in CDMSG order: first the earlier general message, then the client message with
            // IDSCL 1, CDCL 55 and the client's name in DSCL.
            Assert.Equal("0|0|G|20|;1|55|U|7|MERCADO SOL", Saida("IDSCL, CDCL, IDFNC, CDTO, DSCL"));
        }

        [Fact]
        public void EditaEExcluiMensagemDaSaida()
        {
            GravaSaida("0", "0", "PRIMEIRA");
            GravaSaida("0", "0", "OUTRA");
            List<string> vistas = new List<string>();
            // The list shows the later row first, so row 1 is PRIMEIRA, shown with function
            // GERENTE and recipient BRUNO.
            Em("Fo_Mensagem", f => { Linha(f, 1); Clica(f, "btn_editar"); });
            Em("Fo_MensagemExec", f =>
            {
                vistas.Add(C<ComboBox>(f, "cbx_funcao").Text + " " + C<ComboBox>(f, "cbx_destinatario").Text + " " + C<TextBox>(f, "txt_obs").Text);
                C<TextBox>(f, "txt_obs").Text = "SEGUNDA";
                Clica(f, "btn_ok");
            });
            // After the edit, row 1 holds OUTRA. It is the row deleted, since SEGUNDA is what
            // remains.
            Em("Fo_Mensagem", f => { vistas.Add(Saida("DSMSG")); Linha(f, 1); Clica(f, "btn_excluir"); });
            // For a delete, the compose form opens with its OK button reading Excluir, and a
            // confirmation box follows.
            Em("Fo_MensagemExec", f => { vistas.Add(C<Control>(f, "btn_ok").Text); Clica(f, "btn_ok"); });
            Em("Confirma...", f => f.DialogResult = DialogResult.Yes);
            Em("Fo_Mensagem", f => { vistas.Add(Coluna(f, "PARA")); f.Close(); });
            Abre(Mensagem.TPMensagem.SAID_GERAL, Mensagem.TPFiltro.NONE);
            Assert.Equal(new[] { "GERENTE BRUNO PRIMEIRA", "SEGUNDA;OUTRA", "Excluir", "BRUNO" }, vistas);
            Assert.Equal("SEGUNDA", Saida("DSMSG"));
        }

        [Fact]
        public void LerMensagemMostraEMarcaComoLida()
        {
            // With the unread check on, closing the window first brings an alert, after which the
            // window shows again.
            _msg.ValidaMensagensNLidas = true;
            List<string> vistas = new List<string>();
            Em("Fo_Mensagem", f => f.Close());
            Em("Alerta...", f => f.DialogResult = DialogResult.OK);
            Em("Fo_Mensagem", f => { Linha(f, 0); Clica(f, "btn_editar"); });
            // The viewer shows sender BRUNO, recipient ANA (the seller in DBCFG) and, for a
            // general message, MENSAGEM GERAL as the subject.
            Em("Fo_MensagemVis", f =>
            {
                foreach (string caixa in new[] { "txt_de", "txt_para", "txt_sobre", "txt_obs" })
                    vistas.Add(C<TextBox>(f, caixa).Text);
                // Opening the message marks it read: LIDA becomes SIM and no unread message is
                // left.
                Clica(f, "btn_cancel");
            });
            Em("Fo_Mensagem", f => { vistas.Add(Coluna(f, "LIDA")); f.Close(); });
            Abre(Mensagem.TPMensagem.ENT_GERAL, Mensagem.TPFiltro.NONE);
            Assert.Equal(new[] { "BRUNO", "ANA", "MENSAGEM GERAL", "REUNIAO AS 8", "SIM" }, vistas);
            Assert.False(_msg.ExisteMensagemNLida());
        }

        [Fact]
        public void ContadoresEVerificacoes()
        {
            // Only message 1 is unread. ExisteMensagemCliente for client 55 with true finds
            // message 2; with false it finds nothing until GravaSaida writes an outbox row for 55.
            Assert.Equal(1, _msg.NumeroMensagensNLidas());
            Assert.True(_msg.ExisteMensagemNLida());
            Assert.True(_msg.ExisteMensagemCliente("55", true));
            Assert.False(_msg.ExisteMensagemCliente("55", false));
            Assert.False(_msg.ExisteMensagemSaida());
            GravaSaida("1", "55", "UMA");
            Assert.True(_msg.ExisteMensagemCliente("55", false));
            Assert.True(_msg.ExisteMensagemSaida());
            // Marking every message read brings the count to zero.
            _cn.Execute("UPDATE DBMSG SET IDLID = '1'");
            Assert.Equal(0, _msg.NumeroMensagensNLidas());
            Assert.False(_msg.ExisteMensagemNLida());
        }

        [Fact]
        public void DescargaDaSaida()
        {
            Assert.True(_msg.CarregaDicionarioDescarga());
            Assert.True(_msg.CarregaDicionarioDescarga());
            Fenvivik_DbDataTable dt = _cn.SelectTable("SELECT FIELD, TYPE, SIZE FROM LDXED WHERE TAB = 'DBMSGSD'");
            Assert.Equal(12, dt.RecordCount);
            Assert.Equal("CDMSG I 10", dt.FieldByName("FIELD").AsString + " " + dt.FieldByName("TYPE").AsString + " " + dt.FieldByName("SIZE").AsInteger);
            dt.Dispose();

            // The outbox goes into the package the caller opened; an empty outbox adds nothing.
            string pacote = _arquivo + ".zfx";
            // ExpCriar opens the package, and both outbox exports go into it until ExpFechar; the
            // export of the empty outbox adds nothing.
            Assert.True(ralraro.DBSQL.ExpCriar(pacote));
            Assert.True(_msg.GeraArquivoDescargaMensagemSaida());
            GravaSaida("1", "55", "LEVAR CATALOGO");
            Assert.True(_msg.GeraArquivoDescargaMensagemSaida());
            ralraro.DBSQL.ExpFechar();
            string destino = _arquivo + ".destino.db";
            using (Fenvivik_DbConnection cn = new Ldx_SQLiteConnection("Data Source=" + destino + ";Pooling=false", destino))
            {
                cn.Open();
                // Extracting into a new database yields the one row written, so the export carried
                // the outbox as it stood.
                ralraro.DBSQL.ImpExtrairTabelas(cn.Connection, pacote, false);
                dt = cn.SelectTable("SELECT CDCL, DSMSG, DSUSU FROM DBMSGSD");
                Assert.Equal("1 55 LEVAR CATALOGO BRUNO", dt.RecordCount + " " + dt.FieldByName("CDCL").AsString + " " + dt.FieldByName("DSMSG").AsString + " " + dt.FieldByName("DSUSU").AsString);
                dt.Dispose();
            }
            File.Delete(pacote);
            File.Delete(destino);

            // ExcluiMensagemSaida empties the outbox; DropTableMensagemSaida then removes the
            // table itself.
            _msg.ExcluiMensagemSaida();
            Assert.False(_msg.ExisteMensagemSaida());
            _msg.DropTableMensagemSaida();
            Assert.False(_cn.ExistTable("DBMSGSD"));
        }
    }
}
