/*
 * Runs Frm_Principal end to end. It points the static paths of MD_VariaveisGlobais at a temporary
 * root, shows the form, clicks its first control, and collects the titles of the modal windows the
 * click opens. A WinForms timer closes each modal window as it appears, so the click can return
 * and the test can check the titles, the copied files and the daily log.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using Modelo;
using Visao;
using Xunit;

namespace Testes.Organizador
{
    public class PrincipalTests : IDisposable
    {
        /// <summary>
        /// The root ends with "/" because the paths below are built by string concatenation, not by
        /// Path.Combine.
        /// </summary>
        private readonly string _raiz = Path.Combine(Path.GetTempPath(), "principal_" + Guid.NewGuid().ToString("N")) + "/";

        public void Dispose()
        {
            if (Directory.Exists(_raiz)) Directory.Delete(_raiz, true);
        }

        // Fecha, a cada volta do timer, a janela que nao e a principal (caixas de mensagem e barra),
        // guardando os titulos vistos; a principal fecha ao fim.
        private static List<string> Clica(Frm_Principal principal)
        {
            List<string> titulos = new List<string>();
            Timer timer = new Timer { Interval = 50 };
            // Each tick closes at most one modal window. Ticks keep arriving while the click is
            // blocked because each modal dialog runs its own message loop.
            timer.Tick += delegate
            {
                foreach (Form janela in Application.OpenForms)
                    if (janela != principal && janela.Modal)
                    {
                        titulos.Add(janela.Text);
                        janela.Close();
                        break;
                    }
            };
            timer.Start();
            // The first control on the form is cast to Button and clicked; PerformClick returns
            // only after the import and every message box it opens have closed.
            principal.Show();
            ((Button)principal.Controls[0]).PerformClick();
            timer.Stop();
            principal.Close();
            return titulos;
        }

        private void Caminhos()
        {
            // These are static globals read by the form, so each test must set them before
            // creating Frm_Principal.
            MD_VariaveisGlobais.caminhoImagensOrigem = _raiz + "origem/";
            MD_VariaveisGlobais.caminhoImagensDestino = _raiz + "destino/";
            MD_VariaveisGlobais.caminhoDiretorioLog = _raiz + "log/";
        }

        [Fact]
        public void SepararImagensCopiaEMostraOResumo()
        {
            Caminhos();
            OrganizaArquivosTests.Jpeg(_raiz + "origem/AND", "al1.jpg", 10, 10);
            OrganizaArquivosTests.Jpeg(_raiz + "origem/WIN", "wl2.jpg", 10, 10);

            List<string> titulos = Clica(new Frm_Principal());

            Assert.Equal(new[] { "Resumo da cópia de imagens" }, titulos);
            Assert.Single(Directory.GetFiles(_raiz + "destino", "al1.jpg", SearchOption.AllDirectories));
            // The log file is named after today's date as yyyyMMdd. wl2.jpg appears in it because
            // WIN does not take the 'l' type, so that image is not copied.
            Assert.Contains("wl2.jpg", File.ReadAllText(_raiz + "log/" + DateTime.Now.ToString("yyyyMMdd") + ".log"));
        }

        [Fact]
        public void SemImagensSoOAlerta()
        {
            Caminhos();

            Assert.Equal(new[] { "Alerta..." }, Clica(new Frm_Principal()));
            // With no images only the alert appears. GetDirectories also requires the destination
            // folder to exist, even though it stays without subfolders.
            Assert.Empty(Directory.GetDirectories(_raiz + "destino"));
        }
    }
}
