/*
 * Forwards each UI event of the message form to the static Class_Fo_Mensagem. Each of the four
 * radio buttons loads the messages of its inbox or outbox category, and the buttons start
 * inclusion, editing or viewing, and deletion. A close is vetoed while the unread check is enabled
 * and unread messages exist. DestroyCloseForm runs only after a close that actually completes.
 */
using System;

using System.Windows.Forms;
using Componentes;

namespace System.Landix
{
    internal partial class Fo_Mensagem : System.Windows.Forms.Form
    {
        #region Construtor
         
        public Fo_Mensagem()
        {
            InitializeComponent();
        }
        #endregion

        #region Metodos de Evento

        /// <summary>
        /// CheckedChanged fires when a button is cleared as well as when it is set, and these
        /// handlers do not test Checked, so switching buttons runs the loading call for both
        /// buttons.
        /// </summary>
        private void rdb_ent_geral_CheckedChanged(object sender, EventArgs e)
        {
            Class_Fo_Mensagem.CarregaMensagens(Mensagem.TPMensagem.ENT_GERAL);
        }

        private void rdb_sai_geral_CheckedChanged(object sender, EventArgs e)
        {
            Class_Fo_Mensagem.CarregaMensagens(Mensagem.TPMensagem.SAID_GERAL);
        }

        private void rdb_ent_cliente_CheckedChanged(object sender, EventArgs e)
        {
            Class_Fo_Mensagem.CarregaMensagens(Mensagem.TPMensagem.ENT_CLIENTE);
        }

        private void rdb_sai_cliente_CheckedChanged(object sender, EventArgs e)
        {
            Class_Fo_Mensagem.CarregaMensagens(Mensagem.TPMensagem.SAID_CLIENTE);
        }

        private void dtg_mensagem_CurrentCellChanged(object sender, EventArgs e)
        {

        }

        private void btn_incluir_Click(object sender, EventArgs e)
        {
            Class_Fo_Mensagem.PreparaInclusao();
        }

        /// <summary>
        /// A checked outbox button opens the selection for editing; an inbox button, or no button
        /// checked at all, opens read-only viewing.
        /// </summary>
        private void btn_editar_Click(object sender, EventArgs e)
        {
            if (rdb_sai_cliente.Checked || rdb_sai_geral.Checked)
                Class_Fo_Mensagem.PreparaEdicao();
            else
                Class_Fo_Mensagem.PreparaVisualizacao();
        }

        private void btn_excluir_Click(object sender, EventArgs e)
        {
            Class_Fo_Mensagem.PreparaExclusao();
        }

        /// <summary>
        /// The Voltar menu item and every other close request pass through here; setting Cancel
        /// keeps the form open, so Closed and DestroyCloseForm do not run.
        /// </summary>
        private void Fo_Mensagem_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (Class_Fo_Mensagem._mensagem.ValidaMensagensNLidas)
                if (Class_Fo_Mensagem._mensagem.ExisteMensagemNLida())
                {
                    Ldx_MBox.Alerta("Existe(m) mensagem(ns) não lida(s).");
                    e.Cancel = true;
                }
        }

        private void menuItem1_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void Fo_Mensagem_Closed(object sender, EventArgs e)
        {
            Class_Fo_Mensagem.DestroyCloseForm();
        }

        #endregion

    }
}
