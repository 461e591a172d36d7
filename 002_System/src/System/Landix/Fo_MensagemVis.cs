/*
 * Shows a message read-only: title strip, De, Para and Sobre boxes, a scrolling body box, and a
 * Voltar button that closes the form.
 */
using System;
using System.Windows.Forms;

namespace System.Landix
{
  /// <summary>
  /// Read-only message form. Class_Fo_MensagemVis fills its boxes from the message list.
  /// </summary>
  internal class Fo_MensagemVis:Form
  {
    private System.Windows.Forms.Panel panel1;
    private System.Windows.Forms.Panel panel2;
    private System.Windows.Forms.Panel panel3;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    public System.Windows.Forms.TextBox txt_de;
    public System.Windows.Forms.TextBox txt_para;
    public System.Windows.Forms.TextBox txt_sobre;
    public System.Windows.Forms.TextBox txt_obs;
    private ImageButton btn_cancel;

    public Fo_MensagemVis()
    {
      InitializeComponent();
    }

    private void btn_cancel_Click(object sender, EventArgs e)
    {
      this.Close();
    }

    /// <summary>
    /// Docking runs from the last added control: panel1 takes the top, panel2 sits below it, panel3
    /// takes the bottom, and txt_obs fills what remains.
    /// </summary>
    private void InitializeComponent()
    {
      this.panel1 = new System.Windows.Forms.Panel();
      this.label1 = new System.Windows.Forms.Label();
      this.panel2 = new System.Windows.Forms.Panel();
      this.label2 = new System.Windows.Forms.Label();
      this.txt_de = new System.Windows.Forms.TextBox();
      this.label3 = new System.Windows.Forms.Label();
      this.txt_para = new System.Windows.Forms.TextBox();
      this.label4 = new System.Windows.Forms.Label();
      this.txt_sobre = new System.Windows.Forms.TextBox();
      this.panel3 = new System.Windows.Forms.Panel();
      this.btn_cancel = new ImageButton();
      this.txt_obs = new System.Windows.Forms.TextBox();
      this.panel1.SuspendLayout();
      this.panel2.SuspendLayout();
      this.panel3.SuspendLayout();
      this.SuspendLayout();
      // 
      // panel1
      // 
      this.panel1.BackColor = System.Drawing.Color.DarkOrange;
      this.panel1.Controls.Add(this.label1);
      this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel1.Size = new System.Drawing.Size(240, 13);
      this.label1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.label1.ForeColor = System.Drawing.Color.White;
      this.label1.Text = "LER MENSAGEM";
      this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // panel2
      // 
      this.panel2.Controls.Add(this.label2);
      this.panel2.Controls.Add(this.txt_de);
      this.panel2.Controls.Add(this.label3);
      this.panel2.Controls.Add(this.txt_para);
      this.panel2.Controls.Add(this.label4);
      this.panel2.Controls.Add(this.txt_sobre);
      this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
      this.panel2.Size = new System.Drawing.Size(240, 66);
      this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.label2.Location = new System.Drawing.Point(2, 4);
      this.label2.Size = new System.Drawing.Size(45, 13);
      this.label2.Text = "De";
      this.txt_de.Location = new System.Drawing.Point(50, 2);
      this.txt_de.Name = "txt_de";
      this.txt_de.ReadOnly = true;
      this.txt_de.Size = new System.Drawing.Size(187, 20);
      this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.label3.Location = new System.Drawing.Point(2, 25);
      this.label3.Size = new System.Drawing.Size(45, 13);
      this.label3.Text = "Para";
      this.txt_para.Location = new System.Drawing.Point(50, 23);
      this.txt_para.Name = "txt_para";
      this.txt_para.ReadOnly = true;
      this.txt_para.Size = new System.Drawing.Size(187, 20);
      this.label4.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.label4.Location = new System.Drawing.Point(2, 46);
      this.label4.Size = new System.Drawing.Size(45, 13);
      this.label4.Text = "Sobre";
      this.txt_sobre.Location = new System.Drawing.Point(50, 44);
      this.txt_sobre.Name = "txt_sobre";
      this.txt_sobre.ReadOnly = true;
      this.txt_sobre.Size = new System.Drawing.Size(187, 20);
      // 
      // panel3
      // 
      this.panel3.Controls.Add(this.btn_cancel);
      this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.panel3.Size = new System.Drawing.Size(240, 26);
      this.btn_cancel.BackColor = System.Drawing.SystemColors.Window;
      this.btn_cancel.BorderColor = System.Drawing.Color.Black;
      this.btn_cancel.BorderWidth = ((float)(0F));
      this.btn_cancel.FillDirection = Ldx_GradientFill.FillDirection.LeftToRight;
      this.btn_cancel.FillEndColor = System.Drawing.Color.DodgerBlue;
      this.btn_cancel.FillStartColor = System.Drawing.Color.SeaShell;
      this.btn_cancel.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.btn_cancel.Location = new System.Drawing.Point(143, 3);
      this.btn_cancel.Name = "btn_cancel";
      this.btn_cancel.SelBackColor = System.Drawing.SystemColors.ActiveCaption;
      this.btn_cancel.Size = new System.Drawing.Size(94, 21);
      this.btn_cancel.Text = "Voltar";
      this.btn_cancel.TextAlign = ImageButton.Align.Center;
      this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
      // 
      // txt_obs
      // 
      this.txt_obs.Dock = System.Windows.Forms.DockStyle.Fill;
      this.txt_obs.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.txt_obs.Multiline = true;
      this.txt_obs.Name = "txt_obs";
      this.txt_obs.ReadOnly = true;
      this.txt_obs.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
      // 
      // Fo_MensagemVis
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.ClientSize = new System.Drawing.Size(240, 214);
      this.Controls.Add(this.txt_obs);
      this.Controls.Add(this.panel3);
      this.Controls.Add(this.panel2);
      this.Controls.Add(this.panel1);
      this.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.Name = "Fo_MensagemVis";
      this.Text = "Mensagem";
      this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
      this.panel1.ResumeLayout(false);
      this.panel2.ResumeLayout(false);
      this.panel3.ResumeLayout(false);
      this.ResumeLayout(false);
    }
  }
}
