namespace Componentes
{
    partial class CO_AccordionHeader
    {
        /// <summary> 
        /// Variável de designer necessária.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Limpar os recursos que estão sendo usados.
        /// </summary>
        /// <param name="disposing">true se for necessário descartar os recursos gerenciados; caso contrário, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Código gerado pelo Designer de Componentes

        /// <summary> 
        /// Método necessário para suporte ao Designer - não modifique 
        /// o conteúdo deste método com o editor de código.
        /// </summary>
        private void InitializeComponent()
        {
		this.lbl_titulo = new System.Windows.Forms.Label();
		this.lbl_icone = new System.Windows.Forms.Label();
		this.SuspendLayout();
		// 
		// lbl_titulo
		// 
		this.lbl_titulo.BackColor = System.Drawing.Color.Transparent;
		this.lbl_titulo.Cursor = System.Windows.Forms.Cursors.Hand;
		this.lbl_titulo.Dock = System.Windows.Forms.DockStyle.Fill;
		this.lbl_titulo.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl_titulo.ForeColor = System.Drawing.Color.Black;
		this.lbl_titulo.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
		this.lbl_titulo.Location = new System.Drawing.Point(0, 0);
		this.lbl_titulo.Name = "lbl_titulo";
		this.lbl_titulo.Size = new System.Drawing.Size(253, 29);
		this.lbl_titulo.TabIndex = 0;
		this.lbl_titulo.Text = "Título";
		this.lbl_titulo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.lbl_titulo.Click += new System.EventHandler(this.lbl_titulo_Click);
		// 
		// lbl_icone
		// 
		this.lbl_icone.BackColor = System.Drawing.Color.Transparent;
		this.lbl_icone.Cursor = System.Windows.Forms.Cursors.Hand;
		this.lbl_icone.Dock = System.Windows.Forms.DockStyle.Left;
		this.lbl_icone.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.lbl_icone.Location = new System.Drawing.Point(0, 0);
		this.lbl_icone.Name = "lbl_icone";
		this.lbl_icone.Size = new System.Drawing.Size(0, 29);
		this.lbl_icone.TabIndex = 1;
		this.lbl_icone.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
		this.lbl_icone.Visible = false;
		this.lbl_icone.Click += new System.EventHandler(this.lbl_icone_Click);
		// 
		// CO_AccordionHeader
		// 
		this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.Controls.Add(this.lbl_titulo);
		this.Controls.Add(this.lbl_icone);
		this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
		this.ForeColor = System.Drawing.Color.Black;
		this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
		this.Name = "CO_AccordionHeader";
		this.Size = new System.Drawing.Size(253, 29);
		this.Load += new System.EventHandler(this.AccordionHeader_Load);
		this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Label lbl_titulo;
        private System.Windows.Forms.Label lbl_icone;
    }
}
