namespace Visao {
	partial class Frm_Principal {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
            this.btnSepararImagens = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnSepararImagens
            // 
            this.btnSepararImagens.Location = new System.Drawing.Point(88, 40);
            this.btnSepararImagens.Name = "btnSepararImagens";
            this.btnSepararImagens.Size = new System.Drawing.Size(119, 23);
            this.btnSepararImagens.TabIndex = 0;
            this.btnSepararImagens.Text = "Separar as imagens";
            this.btnSepararImagens.UseVisualStyleBackColor = true;
            this.btnSepararImagens.Click += new System.EventHandler(this.btnSepararImagens_Click);
            // 
            // Frm_Principal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(287, 107);
            this.Controls.Add(this.btnSepararImagens);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "Frm_Principal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Fenvivik Organizador de Imagens";
            this.ResumeLayout(false);

		}

		#endregion

		private System.Windows.Forms.Button btnSepararImagens;
	}
}
