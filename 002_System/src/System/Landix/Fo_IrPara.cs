/*
 * Shows a small borderless box for jumping a ppReport to a typed page number, and lets the user
 * drag the box with the mouse. InicializaForm must run before the Next button is used, because it
 * stores the report in _report, shows the current page and the page count, and centres the box
 * over the report. The click handler checks the typed number and sets the report's zero-based
 * position. The mouse handlers share X, Y, XINI, YINI and _modarrasto to move the box.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.CodeDom.Compiler;
using Componentes;

namespace System.Landix
{
	/// <summary>
	/// Descrição resumida de Fo_IrPara.
	/// </summary>
	internal class Fo_IrPara : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox txt_pos;
        private System.Windows.Forms.Label lbl_max;
        private ImageButton btn_ir;
		private ImageButton btn_close;
        internal ppReport _report;		
		internal bool _modarrasto=false;
		private int X,Y,XINI,YINI;
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.txt_pos = new System.Windows.Forms.TextBox();
            this.lbl_max = new System.Windows.Forms.Label();
            this.btn_ir = new System.Landix.ImageButton();
			this.btn_close = new System.Landix.ImageButton();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.BackColor = System.Drawing.SystemColors.ActiveCaption;
			this.label1.Font = new System.Drawing.Font("Tahoma", 9f, System.Drawing.FontStyle.Bold);
			this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
			this.label1.Location = new System.Drawing.Point(0, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 15);
			this.label1.Text = "Ir Para";
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// label2
			// 
            this.label2.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Regular);
            this.label2.Location = new System.Drawing.Point(63, 20);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(19, 13);
			this.label2.Text = "de ";
            // 
            // txt_pos
            // 
            this.txt_pos.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Regular);
            this.txt_pos.Location = new System.Drawing.Point(5, 17);
            this.txt_pos.Name = "txt_pos";
            this.txt_pos.Size = new System.Drawing.Size(47, 19);
            this.txt_pos.TabIndex = 4;
            this.txt_pos.Text = "textBox1";
 			// 
            // lbl_max
			// 
            this.lbl_max.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Regular);
            this.lbl_max.Location = new System.Drawing.Point(86, 20);
            this.lbl_max.Name = "lbl_max";
            this.lbl_max.Size = new System.Drawing.Size(30, 13);
            this.lbl_max.Text = "999";
            this.lbl_max.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
			// btn_ir
			// 
			this.btn_ir.BackColor = System.Drawing.Color.LightBlue;
			this.btn_ir.BorderColor = System.Drawing.Color.Black;
			this.btn_ir.BorderWidth = 0F;
			this.btn_ir.FillDirection = System.Landix.Ldx_GradientFill.FillDirection.LeftToRight;
			this.btn_ir.FillEndColor = System.Drawing.Color.DodgerBlue;
			this.btn_ir.FillStartColor = System.Drawing.Color.SeaShell;
			this.btn_ir.FocusColor = System.Drawing.SystemColors.Highlight;
			this.btn_ir.FocusEnabled = false;
			this.btn_ir.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Bold);
			this.btn_ir.Image = null;
			this.btn_ir.ImageAlign = System.Landix.ImageButton.Align.Center;
			this.btn_ir.Location = new System.Drawing.Point(58, 37);
			this.btn_ir.Name = "btn_ir";
			this.btn_ir.SelBackColor = System.Drawing.Color.SteelBlue;
			this.btn_ir.Size = new System.Drawing.Size(55, 20);
			this.btn_ir.TabIndex = 7;
			this.btn_ir.Text = "Next";
			this.btn_ir.TextAlign = System.Landix.ImageButton.Align.Center;
			this.btn_ir.Unificar = false;
			this.btn_ir.WordRap = false;
			this.btn_ir.Click += new System.EventHandler(this.btn_ir_Click);
			// 
			// btn_close
			// 
            this.btn_close.BackColor = System.Drawing.Color.White;
			this.btn_close.BorderColor = System.Drawing.Color.Black;
			this.btn_close.BorderWidth = 1F;
			this.btn_close.FillDirection = System.Landix.Ldx_GradientFill.FillDirection.LeftToRight;
			this.btn_close.FillEndColor = System.Drawing.Color.DodgerBlue;
			this.btn_close.FillStartColor = System.Drawing.Color.SeaShell;
			this.btn_close.FocusColor = System.Drawing.SystemColors.Highlight;
			this.btn_close.FocusEnabled = false;
			this.btn_close.Font = new System.Drawing.Font("Tahoma", 8f, System.Drawing.FontStyle.Bold);
			this.btn_close.Image = null;
			this.btn_close.ImageAlign = System.Landix.ImageButton.Align.Center;
			this.btn_close.Location = new System.Drawing.Point(96, 0);
			this.btn_close.Name = "btn_close";
			this.btn_close.SelBackColor = System.Drawing.SystemColors.ActiveCaption;
			this.btn_close.Size = new System.Drawing.Size(24, 15);
			this.btn_close.TabIndex = 8;
			this.btn_close.Text = "X";
			this.btn_close.TextAlign = System.Landix.ImageButton.Align.Center;
			this.btn_close.Unificar = false;
			this.btn_close.WordRap = false;
			this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
			// 
			// Fo_IrPara
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(120, 60);
			this.ControlBox = false;
			this.Controls.Add(this.btn_close);
			this.Controls.Add(this.btn_ir);
            this.Controls.Add(this.lbl_max);
            this.Controls.Add(this.txt_pos);
            this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "Fo_IrPara";
			this.Text = "Ir Para";
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Fo_IrPara_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Fo_IrPara_Paint);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Fo_IrPara_MouseDown);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Fo_IrPara_MouseMove);
			this.ResumeLayout(false);

		}


		public Fo_IrPara()
		{
			InitializeComponent();
			
		}

		private void btn_close_Click(object sender, EventArgs e)
		{
			this.Close();
		}

		internal void InicializaForm(ppReport report)
		{
			_report=report;
			// Position is zero-based and is shown one-based, so position 0 appears as "1".
			this.txt_pos.Text=(_report.Pages.Position+1).ToString();
			this.lbl_max.Text=_report.Pages.Items.Count.ToString();
			// Centres the form over the report: with report Left 10, Width 240 and form Width 120,
			// Left becomes 10 + 60 = 70.
			this.Left=_report.Left+((_report.Width-this.Width)/2);
			this.Top=_report.Top+((_report.Height-this.Height)/2);
			XINI=this.Left;
			YINI=this.Top;
		}
		private void btn_ir_Click(object sender, EventArgs e)
		{
			int pagina;
			if (this.txt_pos.Text.Trim().Length <= 0)
			{
				MessageBox.Show("Informe a página para visualizar!", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			else if (!int.TryParse(this.txt_pos.Text.Trim(), out pagina) || pagina <= 0)
			{
				MessageBox.Show("Página inexistente!", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			else if (pagina > _report.Pages.Items.Count)
			{
				MessageBox.Show("Página inexistente!", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
				return;
			}
			// Converts back to zero-based: typing 3 sets Position 2.
			_report.Pages.Position=pagina-1;
			_report.Invalidate();
			this.BringToFront();
		}

		private void Fo_IrPara_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Records where in the form the mouse was pressed; moves are measured from this point.
			X=e.X;
			Y=e.Y;
			_modarrasto=true;

		}

		private void Fo_IrPara_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if(_modarrasto)
			{
				// Shifts the form by how far the mouse moved from the grab point, e.g. XINI 70, X
				// 20 and e.X 25 give Left 75; XINI is then updated so the next move starts from
				// there.
				this.Left=XINI-X+e.X;
				this.Top=YINI-Y+e.Y;
				XINI=this.Left;
				YINI=this.Top;
			}
		}

		private void Fo_IrPara_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Applies the same shift whether or not a drag was in progress, then ends dragging.
			this.Left=XINI-X+e.X;
			this.Top=YINI-Y+e.Y;
			_modarrasto=false;
			XINI=this.Left;
			YINI=this.Top;
			Application.DoEvents();


		}

		private void Fo_IrPara_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Pen pen=new Pen(SystemColors.ActiveCaption,2);
			Rectangle rect=new Rectangle(1,1,this.Bounds.Width-3,this.Bounds.Height-3);
			e.Graphics.DrawRectangle(pen,rect);
			pen.Dispose();
		}


	}
}
