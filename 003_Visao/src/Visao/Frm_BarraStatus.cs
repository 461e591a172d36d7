using System;
using System.Windows.Forms;

namespace Visao {
    public partial class Frm_BarraStatus : Form {

        /// <summary>
        /// Counts shown in the labels, kept apart from the bars' own Value and Maximum.
        /// </summary>
        int _totalGeral;
        int _totalIndividual;

        int _quantidadeAtualGeral;
        int _quantidadeAtualIndividual;

        /// <summary>
        /// Construtor da Classe
        /// </summary>
        public Frm_BarraStatus() {
            InitializeComponent();
            Refresh();
        }

        /// <summary>
        /// Seta o total da barra de progresso geral
        /// </summary>
        public void SetaTotalGeral(int totalGeral) {
            // If the bar's Value exceeds the new total, ProgressBar lowers it to the total; a
            // negative total throws.
            pbrGeral.Maximum = totalGeral;
            _totalGeral = totalGeral;
            AtualizaProgressoGeralTela();
        }

        /// <summary>
        /// Seta o total da barra de progresso individual
        /// </summary>
        public void SetaTotalIndividual(int totalIndividual) {
            pbrIndividual.Maximum = totalIndividual;
            _totalIndividual = totalIndividual;
            AtualizaProgressoIndividualTela();
        }

        private void AtualizaProgressoGeralTela() {
            lblProgressoGeral.Text = _quantidadeAtualGeral.ToString() + "/" + _totalGeral.ToString();
            Refresh();
        }

        private void AtualizaProgressoIndividualTela() {
            lblProgressoIndividual.Text = _quantidadeAtualIndividual.ToString() + "/" + _totalIndividual.ToString();
            Refresh();
        }
        /// <summary>
        /// Zera a barra de progresso individual e sua quantidade de progresso
        /// </summary>
        public void ZeraBarraIndividual() {
            _quantidadeAtualIndividual = 0;
            pbrIndividual.Value = 0;
            AtualizaProgressoIndividualTela();
        }

        /// <summary>
        /// Repaints each child control immediately, but not the form itself. The copy runs on the
        /// UI thread, so without this the labels and bars would not redraw until it ends.
        /// </summary>
        public override void Refresh() {
            foreach (Control l_control in this.Controls) {
                l_control.Refresh();
            }
        }

        /// <summary>
        /// Zera a barra de progresso geral
        /// </summary>
        public void ZeraBarraGeral() {
            _quantidadeAtualGeral = 0;
            pbrGeral.Value = 0;
            AtualizaProgressoGeralTela();
        }

        /// <summary>
        /// Avanca a barra de progresso
        /// </summary>
        /// <param name="quantidade">Quantidade que avancara na barra de progresso - Sempre em um</param>
        public void Avanca(Int32 quantidade) {

            // The labels add quantidade, but each bar moves by its Step of 1 and stops at Maximum.
            // With quantidade 2 on a total of 10, the label reads 2/10 while the bar sits at 1.
            _quantidadeAtualGeral += quantidade;
            _quantidadeAtualIndividual += quantidade;

            pbrGeral.PerformStep();
            pbrIndividual.PerformStep();

            AtualizaProgressoGeralTela();
            AtualizaProgressoIndividualTela();
        }
        /// <summary>
        /// Seta o titulo da janela
        /// </summary>
        /// <param name="texto">Novo titulo</param>
        public void AtualizaTitulo(String texto) {
            lblTitulo.Text = texto;
            Refresh();
        }

        private void Frm_BarraStatus_Cancela_Click(object sender, EventArgs e) {
            e = null;
            return;
        }

        private void ProgressoIndividual_CancelaMouseClick(object sender, MouseEventArgs e) {
            e = null;
            return;
        }
        private void ProgressoIndividual_CancelaMouseClick(object sender, EventArgs e)
        {
        }
    }
}
