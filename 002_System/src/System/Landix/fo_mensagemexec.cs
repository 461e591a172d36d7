/*
 * A message form whose control events are all forwarded to static methods of
 * Class_Fo_MensagemExec. Confirmar closes the form only when ExecuteMsg returns true, and every
 * close runs DestroyCloseForm through the Closed event.
 */
using System;
using System.Windows.Forms;
using System.Landix;
using System.Drawing;

namespace System.Landix
{
  internal class Fo_MensagemExec:Form
  {

    #region designer

    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.MainMenu mainMenu1;
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Panel panel4;
    public System.Windows.Forms.TextBox txt_obs;
    #endregion

    public System.Windows.Forms.ComboBox cbx_destinatario;
    private System.Windows.Forms.Label label3;
    public System.Windows.Forms.Label lbl_cliente;
    public System.Windows.Forms.CheckBox ckb_cliente;
    public System.Windows.Forms.ComboBox cbx_funcao;
    private System.Windows.Forms.Label label1;
    public System.Windows.Forms.CheckBox ckb_funcao;
    private System.Windows.Forms.Label label2;
    private ImageButton btn_cancel;
    public ImageButton btn_ok;    

    public Fo_MensagemExec()
    {

      InitializeComponent();
    }

    /// <summary>
    /// InitializeComponent wires this to SelectedIndexChanged, not SelectedValueChanged.
    /// </summary>
    private void cbx_funcao_SelectedValueChanged(object sender, EventArgs e)
    {
      Class_Fo_MensagemExec.ChangeComboFuncao();
    }

    private void ckb_cliente_CheckStateChanged(object sender, EventArgs e)
    {
      Class_Fo_MensagemExec.ChangeCheckCliente();
    }

    private void ckb_funcao_CheckStateChanged(object sender, EventArgs e)
    {
      Class_Fo_MensagemExec.ChangeCkeckTodos();
    }

    private void btn_ok_Click(object sender, EventArgs e)
    {
      // When ExecuteMsg returns false the form stays open.
      if (Class_Fo_MensagemExec.ExecuteMsg())
        this.Close();
    }

    private void btn_cancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    private void txt_obs_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
    {
      // UpperCase swallows Enter here because AcceptsReturn is left false, even though the box is
      // multiline, and it also enforces the MaxLength of 127.
      Fenvivik_KeyPress.UpperCase(sender, e);
    }

    private void Fo_MensagemExec_Closed(object sender, EventArgs e)
    {
      // Runs on every close path, including Voltar and closing the window itself.
      Class_Fo_MensagemExec.DestroyCloseForm();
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
    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      System.ComponentModel.ComponentResourceManager resources = 
        new System.ComponentModel.ComponentResourceManager(typeof(Fo_MensagemExec));
      this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.panel1 = new System.Windows.Forms.Panel();
      this.label2 = new System.Windows.Forms.Label();
      this.panel2 = new System.Windows.Forms.Panel();
      this.cbx_destinatario = new System.Windows.Forms.ComboBox();
      this.label3 = new System.Windows.Forms.Label();
      this.lbl_cliente = new System.Windows.Forms.Label();
      this.ckb_cliente = new System.Windows.Forms.CheckBox();
      this.cbx_funcao = new System.Windows.Forms.ComboBox();
      this.label1 = new System.Windows.Forms.Label();
      this.ckb_funcao = new System.Windows.Forms.CheckBox();
      this.panel3 = new System.Windows.Forms.Panel();
      this.btn_ok = new ImageButton();
      this.btn_cancel = new ImageButton();
      this.panel4 = new System.Windows.Forms.Panel();
      this.txt_obs = new System.Windows.Forms.TextBox();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panel3.SuspendLayout();
      this.panel4.SuspendLayout();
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
      this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.label2.ForeColor = System.Drawing.Color.White;
      this.label2.Location = new System.Drawing.Point(0, 0);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(240, 13);
      this.label2.Text = "REGISTRAR MENSAGEM";
      this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.cbx_destinatario);
      this.panel2.Controls.Add(this.label3);
      this.panel2.Controls.Add(this.lbl_cliente);
      this.panel2.Controls.Add(this.ckb_cliente);
      this.panel2.Controls.Add(this.cbx_funcao);
      this.panel2.Controls.Add(this.label1);
      this.panel2.Controls.Add(this.ckb_funcao);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel2.Location = new System.Drawing.Point(0, 13);
      this.panel2.Name = "panel2";
      this.panel2.Size = new System.Drawing.Size(240, 107);
      // 
      // cbx_destinatario
      // 
      this.cbx_destinatario.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.cbx_destinatario.Location = new System.Drawing.Point(2, 85);
      this.cbx_destinatario.Name = "cbx_destinatario";
      this.cbx_destinatario.Size = new System.Drawing.Size(235, 20);
      this.cbx_destinatario.TabIndex = 16;
      // 
      // label3
      // 
      this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.label3.Location = new System.Drawing.Point(2, 72);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(234, 13);
      this.label3.Text = "Destinatario(s)";
      // 
      // lbl_cliente
      // 
      this.lbl_cliente.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.lbl_cliente.Location = new System.Drawing.Point(2, 59);
      this.lbl_cliente.Name = "lbl_cliente";
      this.lbl_cliente.Size = new System.Drawing.Size(234, 13);
      this.lbl_cliente.Text = "Empresa Modelo S/A";
      // 
      // ckb_cliente
      // 
      this.ckb_cliente.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.ckb_cliente.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.ckb_cliente.Location = new System.Drawing.Point(2, 43);
      this.ckb_cliente.Name = "ckb_cliente";
      this.ckb_cliente.Size = new System.Drawing.Size(110, 15);
      this.ckb_cliente.TabIndex = 15;
      this.ckb_cliente.Text = "Sobre Cliente";
      this.ckb_cliente.CheckStateChanged += new System.EventHandler(this.ckb_cliente_CheckStateChanged);
      // 
      // cbx_funcao
      // 
      this.cbx_funcao.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.cbx_funcao.Location = new System.Drawing.Point(2, 20);
      this.cbx_funcao.Name = "cbx_funcao";
      this.cbx_funcao.Size = new System.Drawing.Size(235, 20);
      this.cbx_funcao.TabIndex = 14;
      this.cbx_funcao.SelectedIndexChanged += new System.EventHandler(this.cbx_funcao_SelectedValueChanged);
      // 
      // label1
      // 
      this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.label1.Location = new System.Drawing.Point(2, 3);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(66, 13);
      this.label1.Text = "Função";
      // 
      // ckb_funcao
      // 
      this.ckb_funcao.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.ckb_funcao.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.ckb_funcao.Location = new System.Drawing.Point(128, 3);
      this.ckb_funcao.Name = "ckb_funcao";
      this.ckb_funcao.Size = new System.Drawing.Size(110, 15);
      this.ckb_funcao.TabIndex = 13;
      this.ckb_funcao.Text = "Todos da Função";
      this.ckb_funcao.CheckStateChanged += new System.EventHandler(this.ckb_funcao_CheckStateChanged);
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.btn_ok);
      this.panel3.Controls.Add(this.btn_cancel);
      this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel3.Location = new System.Drawing.Point(0, 188);
      this.panel3.Name = "panel3";
      this.panel3.Size = new System.Drawing.Size(240, 26);
      // 
      // btn_ok
      // 
      this.btn_ok.BackColor = System.Drawing.SystemColors.Window;
      this.btn_ok.BorderColor = System.Drawing.Color.Black;
      this.btn_ok.BorderWidth = ((float)(0F));
      this.btn_ok.FillDirection = Ldx_GradientFill.FillDirection.LeftToRight;
      this.btn_ok.FillEndColor = System.Drawing.Color.DodgerBlue;
      this.btn_ok.FillStartColor = System.Drawing.Color.SeaShell;
      this.btn_ok.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.btn_ok.Image = ((System.Drawing.Image)(resources.GetObject("btn_ok.Image")));
      this.btn_ok.ImageAlign = ImageButton.Align.Center;
      this.btn_ok.Location = new System.Drawing.Point(3, 3);
      this.btn_ok.Name = "btn_ok";
      this.btn_ok.SelBackColor = System.Drawing.SystemColors.ActiveCaption;
      this.btn_ok.Size = new System.Drawing.Size(94, 21);
      this.btn_ok.TabIndex = 1;
      this.btn_ok.Text = "Confirmar";
      this.btn_ok.TextAlign = ImageButton.Align.Right;
      this.btn_ok.Unificar = true;
      this.btn_ok.WordRap = false;
      this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
      // 
      // btn_cancel
      // 
      this.btn_cancel.BackColor = System.Drawing.SystemColors.Window;
      this.btn_cancel.BorderColor = System.Drawing.Color.Black;
      this.btn_cancel.BorderWidth = ((float)(0F));
      this.btn_cancel.FillDirection = Ldx_GradientFill.FillDirection.LeftToRight;
      this.btn_cancel.FillEndColor = System.Drawing.Color.DodgerBlue;
      this.btn_cancel.FillStartColor = System.Drawing.Color.SeaShell;
      this.btn_cancel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.btn_cancel.Image = ((System.Drawing.Image)(resources.GetObject("btn_cancel.Image")));
      this.btn_cancel.ImageAlign = ImageButton.Align.Center;
      this.btn_cancel.Location = new System.Drawing.Point(143, 3);
      this.btn_cancel.Name = "btn_cancel";
      this.btn_cancel.SelBackColor = System.Drawing.SystemColors.ActiveCaption;
      this.btn_cancel.Size = new System.Drawing.Size(94, 21);
      this.btn_cancel.TabIndex = 0;
      this.btn_cancel.Text = "Voltar";
      this.btn_cancel.TextAlign = ImageButton.Align.Center;
      this.btn_cancel.Unificar = true;
      this.btn_cancel.WordRap = false;
      this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
      // 
      // panel4
      // 
      this.panel4.Controls.Add(this.txt_obs);
      this.panel4.Dock = System.Windows.Forms.DockStyle.Fill;
      this.panel4.Location = new System.Drawing.Point(0, 120);
      this.panel4.Name = "panel4";
      this.panel4.Size = new System.Drawing.Size(240, 68);
      // 
      // txt_obs
      // 
      this.txt_obs.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txt_obs.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.txt_obs.Location = new System.Drawing.Point(0, 0);
      this.txt_obs.MaxLength = 127;
      this.txt_obs.Multiline = true;
      this.txt_obs.Name = "txt_obs";
      this.txt_obs.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      this.txt_obs.Size = new System.Drawing.Size(240, 68);
      this.txt_obs.TabIndex = 20;
      this.txt_obs.Text = "textBox1";
      this.txt_obs.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txt_obs_KeyPress);
      // 
      // Fo_MensagemExec
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(240, 214);
      this.Controls.Add(this.panel4);
      this.Controls.Add(this.panel3);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.Location = new System.Drawing.Point(0, 0);
      this.Menu = this.mainMenu1;
      this.Name = "Fo_MensagemExec";
      this.Text = "Mensagem";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.Closed += new System.EventHandler(this.Fo_MensagemExec_Closed);
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.panel4.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion

  }
}
