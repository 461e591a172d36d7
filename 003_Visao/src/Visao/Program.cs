using System;
using System.Configuration;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Modelo;

namespace Visao {
    static class Program {
        /// <summary>
        /// Os caminhos vem do appSettings do .config ao lado do executavel (chaves com os nomes dos
        /// campos); um caminho relativo e tomado a partir da pasta do executavel.
        /// </summary>
        [STAThread]
        static void Main() {
            Mutex mutex = new Mutex(false, MD_VariaveisGlobais.NOME_MUTEX);

            MD_VariaveisGlobais.caminhoAplicacao = AppDomain.CurrentDomain.BaseDirectory;
            MD_VariaveisGlobais.caminhoImagensOrigem = Caminho("caminhoImagensOrigem");
            MD_VariaveisGlobais.caminhoImagensDestino = Caminho("caminhoImagensDestino");
            MD_VariaveisGlobais.caminhoDiretorioLog = Caminho("caminhoDiretorioLog");
            MD_VariaveisGlobais.caminhoTemp = Caminho("caminhoTemp");

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Frm_Principal());
            GC.KeepAlive(mutex);
        }

        private static string Caminho(string chave) {
            return Path.Combine(MD_VariaveisGlobais.caminhoAplicacao, ConfigurationManager.AppSettings[chave]);
        }
    }
}
