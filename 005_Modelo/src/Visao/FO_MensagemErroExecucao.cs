using System;
using System.Drawing;
using System.Windows.Forms;

namespace Visao
{
    /// <summary>
    /// Asks whether a failed distribution counts as run, showing the question and the error text
    /// of its commands. Sim gives DialogResult.Yes, Não DialogResult.No.
    /// </summary>
    public class FO_MensagemErroExecucao : Form
    {
        private Label lbl_mensagem;
        private TextBox txt_erros;
        private Button btn_sim, btn_nao;

        public FO_MensagemErroExecucao(string mensagem, string erros)
        {
            InitializeComponent();
            lbl_mensagem.Text = mensagem;
            // CRLF is collapsed to LF first so existing CRLF pairs do not become CR CR LF; the
            // multiline TextBox breaks lines at CRLF.
            txt_erros.Text = erros.Replace("\r\n", "\n").Replace("\n", "\r\n");
        }

        public static DialogResult ShowDialog(string mensagem, string erros)
        {
            using (FO_MensagemErroExecucao fo = new FO_MensagemErroExecucao(mensagem, erros))
            {
                return fo.ShowDialog();
            }
        }

        private void InitializeComponent()
        {
            lbl_mensagem = new Label { Name = "lbl_mensagem", Location = new Point(12, 12), Size = new Size(536, 90) };
            txt_erros = new TextBox { Name = "txt_erros", Location = new Point(12, 108), Size = new Size(536, 180), Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Both, WordWrap = false };
            btn_sim = new Button { Name = "btn_sim", Text = "Sim", Location = new Point(378, 298), Size = new Size(80, 26), DialogResult = DialogResult.Yes };
            btn_nao = new Button { Name = "btn_nao", Text = "Não", Location = new Point(468, 298), Size = new Size(80, 26), DialogResult = DialogResult.No };
            Controls.AddRange(new Control[] { lbl_mensagem, txt_erros, btn_sim, btn_nao });
            ActiveControl = btn_nao;
            CancelButton = btn_nao;
            ClientSize = new Size(560, 336);
            ControlBox = false;
            Font = new Font("Tahoma", 9F);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "Erro na execução dos scripts";
        }
    }
}
