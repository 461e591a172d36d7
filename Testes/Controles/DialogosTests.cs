using System;
using System.Collections.Generic;
using System.Landix;
using System.Windows.Forms;
using Xunit;

namespace Testes.Controles
{
    public class DialogosTests
    {
        /// <summary>
        /// Answers the next modal dialog from a timer: adds its caption to titulos and closes it
        /// with the result given.
        /// </summary>
        static void Responde(List<string> titulos, DialogResult resposta)
        {
            // The Forms Timer ticks on the UI thread through the message loop that the modal
            // dialog runs. So the tick fires while ShowDialog blocks.
            Timer t = new Timer();
            t.Interval = 100;
            t.Tick += delegate
            {
                foreach (Form f in Application.OpenForms)
                {
                    // Only modal forms are answered, so forms the test merely shows stay open.
                    if (f.Modal)
                    {
                        // The timer stops before answering, so each call answers one dialog. Every
                        // dialog needs its own Responde.
                        t.Stop();
                        titulos.Add(f.Text);
                        // Setting DialogResult on a modal form closes it and becomes ShowDialog's
                        // return value.
                        f.DialogResult = resposta;
                        return;
                    }
                }
            };
            t.Start();
        }

        [Fact]
        public void MBoxMostraCadaCaixaEDevolveAResposta()
        {
            List<string> titulos = new List<string>();
            Responde(titulos, DialogResult.Yes);
            Assert.True(Ldx_MBox.Confirma("Gravar?"));
            Responde(titulos, DialogResult.No);
            Assert.False(Ldx_MBox.Confirma("Gravar?"));
            Responde(titulos, DialogResult.OK);
            Assert.True(Ldx_MBox.Confirm_Cancel("Continuar?"));
            Responde(titulos, DialogResult.Cancel);
            Assert.False(Ldx_MBox.Confirm_Cancel("Continuar?"));

            Responde(titulos, DialogResult.OK);
            Ldx_MBox.Alerta("Atenção");
            Responde(titulos, DialogResult.OK);
            Ldx_MBox.CampoEmBranco("Nome");
            Responde(titulos, DialogResult.OK);
            Ldx_MBox.Informa("Pronto");
            Responde(titulos, DialogResult.OK);
            Ldx_MBox.Erro("Falhou");
            // Confirm_Cancel is also captioned "Confirma...", and CampoEmBranco shows an
            // "Alerta..." box.
            Assert.Equal(new[] { "Confirma...", "Confirma...", "Confirma...", "Confirma...",
                                 "Alerta...", "Alerta...", "Informa...", "Erro..." }, titulos);
        }

        [Fact]
        public void DialogsMostraODialogoEAtivaOForm()
        {
            using (Form dialogo = new Form())
            using (Form principal = new Form())
            {
                Responde(new List<string>(), DialogResult.OK);
                Assert.Equal(DialogResult.OK, Ldx_Dialogs.ShowDialog(dialogo, null));

                // Without a window manager (Xvfb) X11 has nobody to raise the window, so only
                // the capture taken to find the handle is seen to be released, in both states.
                principal.Show();
                Ldx_Dialogs.Activate(principal);
                Assert.False(principal.Capture);
                principal.WindowState = FormWindowState.Maximized;
                Ldx_Dialogs.Activate(principal);
                Assert.False(principal.Capture);
                Assert.True(principal.Visible);
            }
        }

        [Fact]
        public void CursorDeEsperaLigaEDesliga()
        {
            Fenvivik_Cursor.Show();
            Assert.Equal(Cursors.WaitCursor, Cursor.Current);
            Fenvivik_Cursor.Hide();
            Assert.Equal(Cursors.Default, Cursor.Current);
        }
    }
}
