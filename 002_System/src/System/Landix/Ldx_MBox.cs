/*
 * Static wrappers around MessageBox.Show that give each kind of message a fixed caption, buttons
 * and icon, with the first button as the default. The two confirmation methods turn the user's
 * answer into a bool.
 */
using System.Windows.Forms;

namespace System.Landix
{
    public static class Ldx_MBox
    {
        /// <summary>
        /// Yes/No box with Yes preselected; the result is true only when Yes is chosen.
        /// </summary>
        public static bool Confirma(string Msg)
        {
            bool bResult = false;

            if (MessageBox.Show(Msg, "Confirma...",
                MessageBoxButtons.YesNo, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                bResult = true;

            return bResult;
        }


        /// <summary>
        /// OK/Cancel variant; the result is true only for OK, and Cancel or closing the box gives
        /// false.
        /// </summary>
        public static bool Confirm_Cancel(string Msg)
        {
            bool bResult = false;

            if (MessageBox.Show(Msg, "Confirma...",
                MessageBoxButtons.OKCancel, MessageBoxIcon.Question,
                MessageBoxDefaultButton.Button1) == DialogResult.OK)
                bResult = true;

            return bResult;

        }


        /// <summary>
        /// Warning icon with a single OK button; nothing is returned.
        /// </summary>
        public static void Alerta(string Msg)
        {
            MessageBox.Show(Msg, "Alerta...",
                MessageBoxButtons.OK, MessageBoxIcon.Warning,
                MessageBoxDefaultButton.Button1);
        }

        /// <summary>
        /// Puts the field name in brackets, so "Cliente" gives "Campo em Branco [Cliente]!".
        /// </summary>
        public static void CampoEmBranco(string NomeCampo)
        {
            MessageBox.Show("Campo em Branco [" + NomeCampo + "]!", "Alerta...", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        }


        public static void Informa(string Msg)
        {
            MessageBox.Show(Msg, "Informa...", MessageBoxButtons.OK, MessageBoxIcon.Asterisk,
                MessageBoxDefaultButton.Button1);
        }

        public static void Erro(string Msg)
        {
            MessageBox.Show(Msg, "Erro...", MessageBoxButtons.OK, MessageBoxIcon.Error,
                MessageBoxDefaultButton.Button1);
        }
    }
}
