/*
 * Reads three paths from global settings, builds a file organizer that counts the source images,
 * and, if there are any, shows a progress form while the separation runs synchronously, then
 * reports the counts in a message box. Progress reaches the form through a callback the organizer
 * invokes with an event kind and a value. The barraStatus field links SepararImagens and the
 * callback, so callbacks must only arrive between the form's creation and its Close.
 */
using System;
using System.Windows.Forms;
using System.Landix;
using Modelo;

namespace Visao {
    /// <summary>
    /// Classe responsável por tratar a janela principal do projeto
    /// </summary>
    public partial class Frm_Principal : Form {
        Frm_BarraStatus barraStatus;

        public Frm_Principal() {
            InitializeComponent();
        }

        private void btnSepararImagens_Click(object sender, EventArgs e) {
            SepararImagens();
        }

        /// <summary>
        /// Separa imagens em suas plataformas
        /// </summary>
        private void SepararImagens() {
            String caminhoImagensOrigem = MD_VariaveisGlobais.caminhoImagensOrigem;
            String caminhoImagensDestino = MD_VariaveisGlobais.caminhoImagensDestino;
            String caminhoDiretorioLog = MD_VariaveisGlobais.caminhoDiretorioLog;

            // The log directory string is joined to the yyyyMMdd date with no separator added.
            MD_OrganizaArquivos organizaArquivos = new MD_OrganizaArquivos(caminhoImagensOrigem,caminhoImagensDestino,caminhoDiretorioLog + DateTime.Now.ToString("yyyyMMdd") + ".log");
            if (organizaArquivos.QuantidadeTotalImagens == 0) {
                Ldx_MBox.Alerta("Não existem imagens nos diretórios de origem.");
                return;
            }
            barraStatus = new Frm_BarraStatus();
            barraStatus.Text = "Separando imagens";

            // The callback must be attached before SeparaImagens runs, or no progress is shown.
            organizaArquivos.CallbackArquivoCopiado = new MD_OrganizaArquivos.ArquivoCopiado(CallbackOrganizacao);
            barraStatus.SetaTotalGeral(organizaArquivos.QuantidadeTotalImagens);
            barraStatus.ZeraBarraIndividual();
            barraStatus.Show();
            // This runs on the UI thread, so the form updates only because its methods call
            // Refresh themselves.
            organizaArquivos.SeparaImagens();
            barraStatus.Close();
            barraStatus.Dispose();

            String mensagemConclusao = "Total de Imagens: "+ organizaArquivos.QuantidadeTotalImagens.ToString() + 
                "\nTotal de Imagens copiadas com sucesso: " + organizaArquivos.TotalImagensCopiadas.ToString() + 
                "\nTotal de Imagens com erro na cópia: " + organizaArquivos.TotalImagensErroCopia.ToString()+
                "\nTotal de Imagens com a resolução incorreta: " + organizaArquivos.TotalImagensForaResolucao.ToString();

            MessageBox.Show(mensagemConclusao, "Resumo da cópia de imagens", MessageBoxButtons.OK);
        }

        private void CallbackOrganizacao(MD_OrganizaArquivos.EN_TiposCallback tipo, Object valor) {
            switch (tipo) {
                case MD_OrganizaArquivos.EN_TiposCallback.NovaPlataformaIniciada:
                    barraStatus.AtualizaTitulo("Plataforma " + valor.ToString());
                    barraStatus.ZeraBarraIndividual();
                    break;
                case MD_OrganizaArquivos.EN_TiposCallback.TotalArquivosPlataformaAtual:
                    // The value is unboxed as Int32, so any other boxed type throws
                    // InvalidCastException.
                    barraStatus.SetaTotalIndividual((Int32)valor);
                    break;
                case MD_OrganizaArquivos.EN_TiposCallback.ArquivoCopiado:
                // Failed copies also advance both bars, so the counts can reach their totals even
                // when copies fail.
                case MD_OrganizaArquivos.EN_TiposCallback.ErroNaCopia:
                    barraStatus.Avanca(1);
                    break;
                case MD_OrganizaArquivos.EN_TiposCallback.LimpandoDiretorioDestino:
                    barraStatus.AtualizaTitulo("Limpando diretórios de destino...");
                    break;
            }
        }
    }
}
