namespace Visao {
    partial class Frm_BarraStatus {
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
            this.pbrGeral = new System.Windows.Forms.ProgressBar();
            this.pbrIndividual = new System.Windows.Forms.ProgressBar();
            this.lblProgressoGeral = new System.Windows.Forms.Label();
            this.lblProgressoIndividual = new System.Windows.Forms.Label();
            this.lblTitulo = new System.Windows.Forms.Label();
            this.lblTotalGeral = new System.Windows.Forms.Label();
            this.lblTotalPlataforma = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pbrGeral
            // 
            this.pbrGeral.Location = new System.Drawing.Point(52, 60);
            this.pbrGeral.Name = "pbrGeral";
            this.pbrGeral.Size = new System.Drawing.Size(193, 23);
            this.pbrGeral.Step = 1;
            this.pbrGeral.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbrGeral.TabIndex = 0;
            this.pbrGeral.Click += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.pbrGeral.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.pbrGeral.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            // 
            // pbrIndividual
            // 
            this.pbrIndividual.Location = new System.Drawing.Point(52, 115);
            this.pbrIndividual.Name = "pbrIndividual";
            this.pbrIndividual.Size = new System.Drawing.Size(193, 23);
            this.pbrIndividual.Step = 1;
            this.pbrIndividual.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbrIndividual.TabIndex = 1;
            this.pbrIndividual.Click += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.pbrIndividual.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.pbrIndividual.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            // 
            // lblProgressoGeral
            // 
            this.lblProgressoGeral.AutoSize = true;
            this.lblProgressoGeral.Location = new System.Drawing.Point(261, 67);
            this.lblProgressoGeral.Name = "lblProgressoGeral";
            this.lblProgressoGeral.Size = new System.Drawing.Size(24, 13);
            this.lblProgressoGeral.TabIndex = 2;
            this.lblProgressoGeral.Text = "0/0";
            this.lblProgressoGeral.Click += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.lblProgressoGeral.DoubleClick += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.lblProgressoGeral.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.lblProgressoGeral.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.lblProgressoGeral.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            // 
            // lblProgressoIndividual
            // 
            this.lblProgressoIndividual.AutoSize = true;
            this.lblProgressoIndividual.Location = new System.Drawing.Point(261, 123);
            this.lblProgressoIndividual.Name = "lblProgressoIndividual";
            this.lblProgressoIndividual.Size = new System.Drawing.Size(24, 13);
            this.lblProgressoIndividual.TabIndex = 3;
            this.lblProgressoIndividual.Text = "0/0";
            this.lblProgressoIndividual.Click += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.lblProgressoIndividual.DoubleClick += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.lblProgressoIndividual.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.lblProgressoIndividual.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.lblProgressoIndividual.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            // 
            // lblTitulo
            // 
            this.lblTitulo.AutoSize = true;
            this.lblTitulo.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitulo.Location = new System.Drawing.Point(52, 10);
            this.lblTitulo.Name = "lblTitulo";
            this.lblTitulo.Size = new System.Drawing.Size(43, 15);
            this.lblTitulo.TabIndex = 8;
            this.lblTitulo.Text = "Título";
            this.lblTitulo.Click += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.lblTitulo.DoubleClick += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.lblTitulo.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.lblTitulo.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.lblTitulo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            // 
            // lblTotalGeral
            // 
            this.lblTotalGeral.AutoSize = true;
            this.lblTotalGeral.Location = new System.Drawing.Point(52, 41);
            this.lblTotalGeral.Name = "lblTotalGeral";
            this.lblTotalGeral.Size = new System.Drawing.Size(82, 13);
            this.lblTotalGeral.TabIndex = 9;
            this.lblTotalGeral.Text = "Progresso Geral";
            this.lblTotalGeral.Click += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.lblTotalGeral.DoubleClick += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.lblTotalGeral.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.lblTotalGeral.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.lblTotalGeral.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            // 
            // lblTotalPlataforma
            // 
            this.lblTotalPlataforma.AutoSize = true;
            this.lblTotalPlataforma.Location = new System.Drawing.Point(52, 99);
            this.lblTotalPlataforma.Name = "lblTotalPlataforma";
            this.lblTotalPlataforma.Size = new System.Drawing.Size(122, 13);
            this.lblTotalPlataforma.TabIndex = 10;
            this.lblTotalPlataforma.Text = "Progresso da Plataforma";
            this.lblTotalPlataforma.Click += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.lblTotalPlataforma.DoubleClick += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.lblTotalPlataforma.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.lblTotalPlataforma.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.lblTotalPlataforma.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            // 
            // Frm_BarraStatus
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(328, 154);
            this.ControlBox = false;
            this.Controls.Add(this.lblTotalPlataforma);
            this.Controls.Add(this.lblTotalGeral);
            this.Controls.Add(this.lblTitulo);
            this.Controls.Add(this.lblProgressoIndividual);
            this.Controls.Add(this.lblProgressoGeral);
            this.Controls.Add(this.pbrIndividual);
            this.Controls.Add(this.pbrGeral);
            this.Name = "Frm_BarraStatus";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Status";
            this.Click += new System.EventHandler(this.Frm_BarraStatus_Cancela_Click);
            this.DoubleClick += new System.EventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.ProgressoIndividual_CancelaMouseClick);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.ProgressBar pbrGeral;
        private System.Windows.Forms.ProgressBar pbrIndividual;
        private System.Windows.Forms.Label lblProgressoGeral;
        private System.Windows.Forms.Label lblProgressoIndividual;
        private System.Windows.Forms.Label lblTitulo;
        private System.Windows.Forms.Label lblTotalGeral;
        private System.Windows.Forms.Label lblTotalPlataforma;
    }
}
