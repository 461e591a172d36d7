using System;
using System.Windows.Forms;
using System.Drawing;

namespace System.Landix
{
  /// <summary>
  /// Communication settings form. It only forwards events to its LmmcScript, which holds the
  /// logic: the combo loads the chosen connection, Gravar saves it, Conectar saves, writes the
  /// transfer script and starts the transfer program. The hidden buttons are clicked by the
  /// transfer program (their handles are written into the script) to report the outcome.
  /// </summary>
  public class Fo_Conexao:Form
  {

    #region designer

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Panel pnl_pabx;
    private System.Windows.Forms.TabPage tbp_discagem;
    private System.Windows.Forms.TabPage tbp_servidor;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Label label14;
    #endregion

    public System.Windows.Forms.ComboBox cbx_conex;
    public System.Windows.Forms.CheckBox ckb_rede;
    public System.Windows.Forms.CheckBox ckb_smartfone;
    public System.Windows.Forms.Panel pnl_carga;
    public System.Windows.Forms.RadioButton rdb_completa;
    public System.Windows.Forms.RadioButton rdb_atualizacao;
    public System.Windows.Forms.TabControl tbc_transmissao;
    public System.Windows.Forms.TextBox txt_provedor;
    public System.Windows.Forms.RadioButton rdb_pabxsim;
    public System.Windows.Forms.RadioButton rdb_pabxnao;
    public System.Windows.Forms.TextBox txt_pabx;
    public System.Windows.Forms.TextBox txt_fone;
    public System.Windows.Forms.TextBox txt_Usuario;
    public System.Windows.Forms.TextBox txt_Senha;
    public System.Windows.Forms.TextBox txt_empresa;
    public System.Windows.Forms.TextBox txt_Servidor;
    public System.Windows.Forms.TextBox txt_Porta;
    public System.Windows.Forms.TextBox txt_Secret;
    public System.Windows.Forms.ComboBox cbx_perfil;
    public System.Windows.Forms.TextBox txt_user;
    public System.Windows.Forms.TextBox txt_pass;
    public ImageButton btn_gravar;
    public ImageButton btn_ok;
    public ImageButton btn_cancel;
    public System.Windows.Forms.Button btn_lmmc_ok;
    public System.Windows.Forms.Button btn_lmmc_Fail;
    public System.Windows.Forms.Button btn_lmmc_Cancel;

    private LmmcScript _lmmc;

    public Fo_Conexao(LmmcScript lmmc)
    {
      _lmmc = lmmc;
      InitializeComponent();
    }

    private void cbx_conex_SelectedIndexChanged(object sender, EventArgs e)
    {
      _lmmc.CarregaInformacaoConexao();
    }

    private void btn_gravar_Click(object sender, EventArgs e)
    {
      _lmmc.Grava();
    }

    /// <summary>
    /// The form stays open while the transfer program runs; it closes when the program clicks
    /// one of the hidden buttons.
    /// </summary>
    private void btn_ok_Click(object sender, EventArgs e)
    {
      if (_lmmc.Grava() && _lmmc.CreateScriptConexao())
        _lmmc.ExecuteLMMC();
    }

    private void btn_cancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void btn_lmmc_ok_Click(object sender, EventArgs e)
    {
      _lmmc.OnSucesso();
    }

    private void btn_lmmc_Fail_Click(object sender, EventArgs e)
    {
      _lmmc.OnFalha();
    }

    private void btn_lmmc_Cancel_Click(object sender, EventArgs e)
    {
      _lmmc.OnCancela();
    }


    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      if( disposing )
      {
        if(components != null)
        {
          components.Dispose();
        }
      }
      base.Dispose( disposing );
    }

    #region Windows Form Designer generated code

    private static Label Rotulo(string nome, string texto, int x, int y, int largura)
    {
      Label lbl = new Label();
      lbl.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      lbl.Location = new System.Drawing.Point(x, y);
      lbl.Name = nome;
      lbl.Size = new System.Drawing.Size(largura, 13);
      lbl.Text = texto;
      return lbl;
    }

    private static TextBox Texto(string nome, int x, int y, int largura, int tabindex)
    {
      TextBox txt = new TextBox();
      txt.Location = new System.Drawing.Point(x, y);
      txt.Name = nome;
      txt.Size = new System.Drawing.Size(largura, 19);
      txt.TabIndex = tabindex;
      return txt;
    }

    private static ImageButton Botao(string nome, string texto, int x, int tabindex)
    {
      ImageButton btn = new ImageButton();
      btn.BackColor = System.Drawing.SystemColors.Window;
      btn.BorderColor = System.Drawing.Color.Black;
      btn.BorderWidth = ((float)(0F));
      btn.FillDirection = Ldx_GradientFill.FillDirection.LeftToRight;
      btn.FillEndColor = System.Drawing.Color.DodgerBlue;
      btn.FillStartColor = System.Drawing.Color.SeaShell;
      btn.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      btn.ImageAlign = ImageButton.Align.Center;
      btn.Location = new System.Drawing.Point(x, 3);
      btn.Name = nome;
      btn.SelBackColor = System.Drawing.SystemColors.ActiveCaption;
      btn.Size = new System.Drawing.Size(76, 21);
      btn.TabIndex = tabindex;
      btn.Text = texto;
      btn.TextAlign = ImageButton.Align.Center;
      btn.Unificar = true;
      btn.WordRap = false;
      return btn;
    }

    private static Button Oculto(string nome)
    {
      Button btn = new Button();
      btn.Name = nome;
      btn.Size = new System.Drawing.Size(1, 1);
      btn.TabStop = false;
      btn.Visible = false;
      return btn;
    }

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1 = new System.Windows.Forms.Panel();
      this.label2 = Rotulo("label2", "CONEXÃO", 0, 0, 240);
      this.panel2 = new System.Windows.Forms.Panel();
      this.label1 = Rotulo("label1", "Conexão", 2, 3, 66);
      this.cbx_conex = new System.Windows.Forms.ComboBox();
      this.ckb_rede = new System.Windows.Forms.CheckBox();
      this.ckb_smartfone = new System.Windows.Forms.CheckBox();
      this.pnl_carga = new System.Windows.Forms.Panel();
      this.rdb_completa = new System.Windows.Forms.RadioButton();
      this.rdb_atualizacao = new System.Windows.Forms.RadioButton();
      this.tbc_transmissao = new System.Windows.Forms.TabControl();
      this.tbp_discagem = new System.Windows.Forms.TabPage();
      this.label3 = Rotulo("label3", "Provedor", 2, 2, 230);
      this.txt_provedor = Texto("txt_provedor", 2, 15, 230, 0);
      this.label4 = Rotulo("label4", "PABX", 2, 38, 40);
      this.pnl_pabx = new System.Windows.Forms.Panel();
      this.rdb_pabxsim = new System.Windows.Forms.RadioButton();
      this.rdb_pabxnao = new System.Windows.Forms.RadioButton();
      this.txt_pabx = Texto("txt_pabx", 160, 36, 72, 2);
      this.label5 = Rotulo("label5", "Fone", 2, 58, 230);
      this.txt_fone = Texto("txt_fone", 2, 71, 230, 3);
      this.label6 = Rotulo("label6", "Usuário", 2, 93, 230);
      this.txt_Usuario = Texto("txt_Usuario", 2, 106, 230, 4);
      this.label7 = Rotulo("label7", "Senha", 2, 128, 230);
      this.txt_Senha = Texto("txt_Senha", 2, 141, 230, 5);
      this.tbp_servidor = new System.Windows.Forms.TabPage();
      this.label8 = Rotulo("label8", "Empresa", 2, 2, 230);
      this.txt_empresa = Texto("txt_empresa", 2, 15, 230, 0);
      this.label9 = Rotulo("label9", "Servidor", 2, 36, 150);
      this.txt_Servidor = Texto("txt_Servidor", 2, 49, 150, 1);
      this.label10 = Rotulo("label10", "Porta", 156, 36, 76);
      this.txt_Porta = Texto("txt_Porta", 156, 49, 76, 2);
      this.label11 = Rotulo("label11", "Secret", 2, 70, 110);
      this.txt_Secret = Texto("txt_Secret", 2, 83, 110, 3);
      this.label12 = Rotulo("label12", "Perfil do Modem", 118, 70, 114);
      this.cbx_perfil = new System.Windows.Forms.ComboBox();
      this.label13 = Rotulo("label13", "Usuário", 2, 104, 110);
      this.txt_user = Texto("txt_user", 2, 117, 110, 5);
      this.label14 = Rotulo("label14", "Senha", 118, 104, 114);
      this.txt_pass = Texto("txt_pass", 118, 117, 114, 6);
      this.panel3 = new System.Windows.Forms.Panel();
      this.btn_gravar = Botao("btn_gravar", "Gravar", 3, 1);
      this.btn_ok = Botao("btn_ok", "Conectar", 82, 0);
      this.btn_cancel = Botao("btn_cancel", "Voltar", 161, 2);
      this.btn_lmmc_ok = Oculto("btn_lmmc_ok");
      this.btn_lmmc_Fail = Oculto("btn_lmmc_Fail");
      this.btn_lmmc_Cancel = Oculto("btn_lmmc_Cancel");
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.pnl_carga.SuspendLayout();
      this.tbc_transmissao.SuspendLayout();
      this.tbp_discagem.SuspendLayout();
      this.pnl_pabx.SuspendLayout();
      this.tbp_servidor.SuspendLayout();
      this.panel3.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.DarkOrange;
      this.panel1.Controls.Add(this.label2);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Location = new System.Drawing.Point(0, 0);
      this.panel1.Name = "panel1";
      this.panel1.Size = new System.Drawing.Size(240, 13);
      // 
      // label2
      // 
      this.label2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label2.ForeColor = System.Drawing.Color.White;
      this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.label1);
      this.panel2.Controls.Add(this.cbx_conex);
      this.panel2.Controls.Add(this.ckb_rede);
      this.panel2.Controls.Add(this.ckb_smartfone);
      this.panel2.Controls.Add(this.pnl_carga);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel2.Location = new System.Drawing.Point(0, 13);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(240, 76);
      // 
      // cbx_conex
      // 
      this.cbx_conex.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbx_conex.Location = new System.Drawing.Point(2, 17);
      this.cbx_conex.Name = "cbx_conex";
      this.cbx_conex.Size = new System.Drawing.Size(235, 20);
      this.cbx_conex.TabIndex = 0;
      this.cbx_conex.SelectedIndexChanged += new System.EventHandler(this.cbx_conex_SelectedIndexChanged);
      // 
      // ckb_rede
      // 
      this.ckb_rede.Location = new System.Drawing.Point(2, 40);
      this.ckb_rede.Name = "ckb_rede";
      this.ckb_rede.Size = new System.Drawing.Size(128, 15);
      this.ckb_rede.TabIndex = 1;
      this.ckb_rede.Text = "Rede sempre ativa";
      // 
      // ckb_smartfone
      // 
      this.ckb_smartfone.Location = new System.Drawing.Point(132, 40);
      this.ckb_smartfone.Name = "ckb_smartfone";
      this.ckb_smartfone.Size = new System.Drawing.Size(105, 15);
      this.ckb_smartfone.TabIndex = 2;
      this.ckb_smartfone.Text = "Smartphone";
      // 
      // pnl_carga
      // 
      this.pnl_carga.Controls.Add(this.rdb_completa);
      this.pnl_carga.Controls.Add(this.rdb_atualizacao);
      this.pnl_carga.Location = new System.Drawing.Point(0, 57);
      this.pnl_carga.Name = "pnl_carga";
      this.pnl_carga.Size = new System.Drawing.Size(240, 18);
      // 
      // rdb_completa
      // 
      this.rdb_completa.Checked = true;
      this.rdb_completa.Location = new System.Drawing.Point(2, 1);
      this.rdb_completa.Name = "rdb_completa";
      this.rdb_completa.Size = new System.Drawing.Size(115, 15);
      this.rdb_completa.TabIndex = 3;
      this.rdb_completa.Text = "Carga completa";
      // 
      // rdb_atualizacao
      // 
      this.rdb_atualizacao.Location = new System.Drawing.Point(122, 1);
      this.rdb_atualizacao.Name = "rdb_atualizacao";
      this.rdb_atualizacao.Size = new System.Drawing.Size(115, 15);
      this.rdb_atualizacao.TabIndex = 4;
      this.rdb_atualizacao.Text = "Atualização";
      // 
      // tbc_transmissao
      // 
      this.tbc_transmissao.Controls.Add(this.tbp_discagem);
      this.tbc_transmissao.Controls.Add(this.tbp_servidor);
      this.tbc_transmissao.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tbc_transmissao.Location = new System.Drawing.Point(0, 89);
      this.tbc_transmissao.Name = "tbc_transmissao";
      this.tbc_transmissao.SelectedIndex = 0;
      this.tbc_transmissao.Size = new System.Drawing.Size(240, 189);
      this.tbc_transmissao.TabIndex = 5;
      // 
      // tbp_discagem
      // 
      this.tbp_discagem.Controls.Add(this.label3);
      this.tbp_discagem.Controls.Add(this.txt_provedor);
      this.tbp_discagem.Controls.Add(this.label4);
      this.tbp_discagem.Controls.Add(this.pnl_pabx);
      this.tbp_discagem.Controls.Add(this.txt_pabx);
      this.tbp_discagem.Controls.Add(this.label5);
      this.tbp_discagem.Controls.Add(this.txt_fone);
      this.tbp_discagem.Controls.Add(this.label6);
      this.tbp_discagem.Controls.Add(this.txt_Usuario);
      this.tbp_discagem.Controls.Add(this.label7);
      this.tbp_discagem.Controls.Add(this.txt_Senha);
      this.tbp_discagem.Location = new System.Drawing.Point(0, 0);
      this.tbp_discagem.Name = "tbp_discagem";
      this.tbp_discagem.Size = new System.Drawing.Size(232, 163);
      this.tbp_discagem.Text = "Discagem";
      // 
      // pnl_pabx
      // 
      this.pnl_pabx.Controls.Add(this.rdb_pabxsim);
      this.pnl_pabx.Controls.Add(this.rdb_pabxnao);
      this.pnl_pabx.Location = new System.Drawing.Point(46, 36);
      this.pnl_pabx.Name = "pnl_pabx";
      this.pnl_pabx.Size = new System.Drawing.Size(110, 18);
      // 
      // rdb_pabxsim
      // 
      this.rdb_pabxsim.Location = new System.Drawing.Point(2, 1);
      this.rdb_pabxsim.Name = "rdb_pabxsim";
      this.rdb_pabxsim.Size = new System.Drawing.Size(50, 15);
      this.rdb_pabxsim.TabIndex = 1;
      this.rdb_pabxsim.Text = "Sim";
      // 
      // rdb_pabxnao
      // 
      this.rdb_pabxnao.Checked = true;
      this.rdb_pabxnao.Location = new System.Drawing.Point(56, 1);
      this.rdb_pabxnao.Name = "rdb_pabxnao";
      this.rdb_pabxnao.Size = new System.Drawing.Size(50, 15);
      this.rdb_pabxnao.TabIndex = 2;
      this.rdb_pabxnao.Text = "Não";
      // 
      // txt_Senha
      // 
      this.txt_Senha.PasswordChar = '*';
      // 
      // tbp_servidor
      // 
      this.tbp_servidor.Controls.Add(this.label8);
      this.tbp_servidor.Controls.Add(this.txt_empresa);
      this.tbp_servidor.Controls.Add(this.label9);
      this.tbp_servidor.Controls.Add(this.txt_Servidor);
      this.tbp_servidor.Controls.Add(this.label10);
      this.tbp_servidor.Controls.Add(this.txt_Porta);
      this.tbp_servidor.Controls.Add(this.label11);
      this.tbp_servidor.Controls.Add(this.txt_Secret);
      this.tbp_servidor.Controls.Add(this.label12);
      this.tbp_servidor.Controls.Add(this.cbx_perfil);
      this.tbp_servidor.Controls.Add(this.label13);
      this.tbp_servidor.Controls.Add(this.txt_user);
      this.tbp_servidor.Controls.Add(this.label14);
      this.tbp_servidor.Controls.Add(this.txt_pass);
      this.tbp_servidor.Location = new System.Drawing.Point(0, 0);
      this.tbp_servidor.Name = "tbp_servidor";
      this.tbp_servidor.Size = new System.Drawing.Size(232, 163);
      this.tbp_servidor.Text = "Servidor";
      // 
      // cbx_perfil
      // 
      // The items follow ralraro.MMC's prf_* values: the saved CDPERF is the item's index.
      this.cbx_perfil.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cbx_perfil.Items.Add("Padrão");
      this.cbx_perfil.Items.Add("Pegasus III 9600");
      this.cbx_perfil.Items.Add("Pegasus III 14400");
      this.cbx_perfil.Items.Add("Pegasus III 19200");
      this.cbx_perfil.Items.Add("Pegasus III 28800");
      this.cbx_perfil.Location = new System.Drawing.Point(118, 83);
      this.cbx_perfil.Name = "cbx_perfil";
      this.cbx_perfil.Size = new System.Drawing.Size(114, 20);
      this.cbx_perfil.TabIndex = 4;
      // 
      // txt_pass
      // 
      this.txt_pass.PasswordChar = '*';
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.btn_gravar);
      this.panel3.Controls.Add(this.btn_ok);
      this.panel3.Controls.Add(this.btn_cancel);
      this.panel3.Controls.Add(this.btn_lmmc_ok);
      this.panel3.Controls.Add(this.btn_lmmc_Fail);
      this.panel3.Controls.Add(this.btn_lmmc_Cancel);
      this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel3.Location = new System.Drawing.Point(0, 278);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(240, 26);
      this.btn_gravar.Click += new System.EventHandler(this.btn_gravar_Click);
      this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
      this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
      this.btn_lmmc_ok.Click += new System.EventHandler(this.btn_lmmc_ok_Click);
      this.btn_lmmc_Fail.Click += new System.EventHandler(this.btn_lmmc_Fail_Click);
      this.btn_lmmc_Cancel.Click += new System.EventHandler(this.btn_lmmc_Cancel_Click);
      // 
      // Fo_Conexao
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(240, 304);
      this.Controls.Add(this.tbc_transmissao);
      this.Controls.Add(this.panel3);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.Location = new System.Drawing.Point(0, 0);
      this.Name = "Fo_Conexao";
      this.Text = "Conexão";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.pnl_carga.ResumeLayout(false);
      this.tbc_transmissao.ResumeLayout(false);
      this.tbp_discagem.ResumeLayout(false);
      this.pnl_pabx.ResumeLayout(false);
      this.tbp_servidor.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

  }
}
