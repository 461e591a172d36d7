/*
 * Runs the entry point of Organizador.exe in a separate AppDomain with the executable's own config
 * file, so its configured paths load as they would in a real start. Callbacks run inside that
 * domain: one closes the first form when the application goes idle and records its type, and
 * another copies out the path globals. The results come back through the domain's data slots, and
 * the domain is unloaded even if an assertion fails.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Modelo;
using Visao;
using Xunit;

namespace Testes.Organizador
{
    public class ProgramTests
    {
        // Roda no dominio do programa: fecha a janela principal assim que ela abre.
        private static void FechaAoAbrir()
        {
            // Registered before ExecuteAssembly so the handler is already in place when the
            // program's first form opens; closing that form lets ExecuteAssembly return.
            Application.Idle += delegate
            {
                foreach (Form janela in Application.OpenForms)
                {
                    // Only the type name, a string, is passed back to the test's domain through
                    // SetData.
                    AppDomain.CurrentDomain.SetData("janela", janela.GetType().Name);
                    janela.Close();
                    break;
                }
            };
        }

        private static void GuardaCaminhos()
        {
            AppDomain.CurrentDomain.SetData("origem", MD_VariaveisGlobais.caminhoImagensOrigem);
            AppDomain.CurrentDomain.SetData("log", MD_VariaveisGlobais.caminhoDiretorioLog);
        }

        [Fact]
        public void MainLeOConfigAbreAJanelaEFecha()
        {
            string pasta = AppDomain.CurrentDomain.BaseDirectory;
            string exe = Path.Combine(pasta, "Organizador.exe");
            AppDomain dominio = AppDomain.CreateDomain("Organizador", null,
                new AppDomainSetup { ApplicationBase = pasta, ConfigurationFile = exe + ".config" });
            try
            {
                dominio.DoCallBack(FechaAoAbrir);
                dominio.ExecuteAssembly(exe);
                dominio.DoCallBack(GuardaCaminhos);

                Assert.Equal("Frm_Principal", dominio.GetData("janela"));
                // The expected paths join the application base folder with literal
                // backslash-separated folder names.
                Assert.Equal(Path.Combine(pasta, @"Imagens\Origem\"), dominio.GetData("origem"));
                Assert.Equal(Path.Combine(pasta, @"Log\"), dominio.GetData("log"));
            }
            finally
            {
                AppDomain.Unload(dominio);
            }
        }
    }
}
