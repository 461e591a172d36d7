namespace System.Landix
{
    partial class Fo_Mensagem
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Fo_Mensagem));
            this.mainMenu1 = new System.Windows.Forms.MainMenu(this.components);
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.btn_editar = new System.Landix.ImageButton();
            this.btn_incluir = new System.Landix.ImageButton();
            this.dtg_mensagem = new System.Windows.Forms.DataGridView();
            this.rdb_ent_geral = new System.Windows.Forms.RadioButton();
            this.rdb_ent_cliente = new System.Windows.Forms.RadioButton();
            this.rdb_sai_geral = new System.Windows.Forms.RadioButton();
            this.rdb_sai_cliente = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.btn_excluir = new System.Landix.ImageButton();
            this.panel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dtg_mensagem)).BeginInit();
            this.SuspendLayout();
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
            this.menuItem1});
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 0;
            this.menuItem1.Text = "Voltar";
            this.menuItem1.Click += new System.EventHandler(this.menuItem1_Click);
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.DarkOrange;
            this.panel1.Controls.Add(this.label3);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(240, 13);
            this.panel1.TabIndex = 3;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.btn_excluir);
            this.panel3.Controls.Add(this.btn_editar);
            this.panel3.Controls.Add(this.btn_incluir);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 169);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(240, 25);
            this.panel3.TabIndex = 1;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.rdb_sai_cliente);
            this.panel2.Controls.Add(this.rdb_sai_geral);
            this.panel2.Controls.Add(this.rdb_ent_cliente);
            this.panel2.Controls.Add(this.label2);
            this.panel2.Controls.Add(this.label1);
            this.panel2.Controls.Add(this.rdb_ent_geral);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 13);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(240, 60);
            this.panel2.TabIndex = 2;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label3.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label3.ForeColor = System.Drawing.Color.White;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(240, 13);
            this.label3.TabIndex = 0;
            this.label3.Text = "REGISTRAR MENSAGENS";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.dtg_mensagem);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel5.Location = new System.Drawing.Point(0, 73);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(240, 96);
            this.panel5.TabIndex = 0;
            // 
            // btn_editar
            // 
            this.btn_editar.BackColor = System.Drawing.SystemColors.Window;
            this.btn_editar.BorderColor = System.Drawing.Color.Black;
            this.btn_editar.BorderWidth = 0F;
            this.btn_editar.FillDirection = System.Landix.Ldx_GradientFill.FillDirection.LeftToRight;
            this.btn_editar.FillEndColor = System.Drawing.Color.DodgerBlue;
            this.btn_editar.FillStartColor = System.Drawing.Color.SeaShell;
            this.btn_editar.FocusColor = System.Drawing.SystemColors.Highlight;
            this.btn_editar.FocusEnabled = false;
            this.btn_editar.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btn_editar.Image = ((System.Drawing.Image)(resources.GetObject("btn_editar.Image")));
            this.btn_editar.ImageAlign = System.Landix.ImageButton.Align.Center;
            this.btn_editar.Location = new System.Drawing.Point(81, 1);
            this.btn_editar.Name = "btn_editar";
            this.btn_editar.SelBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btn_editar.Size = new System.Drawing.Size(77, 22);
            this.btn_editar.TabIndex = 1;
            this.btn_editar.Text = "Editar";
            this.btn_editar.TextAlign = System.Landix.ImageButton.Align.Top;
            this.btn_editar.Unificar = true;
            this.btn_editar.WordRap = false;
            this.btn_editar.Click += new System.EventHandler(this.btn_editar_Click);
            // 
            // btn_incluir
            // 
            this.btn_incluir.BackColor = System.Drawing.SystemColors.Window;
            this.btn_incluir.BorderColor = System.Drawing.Color.Black;
            this.btn_incluir.BorderWidth = 0F;
            this.btn_incluir.FillDirection = System.Landix.Ldx_GradientFill.FillDirection.LeftToRight;
            this.btn_incluir.FillEndColor = System.Drawing.Color.DodgerBlue;
            this.btn_incluir.FillStartColor = System.Drawing.Color.SeaShell;
            this.btn_incluir.FocusColor = System.Drawing.SystemColors.Highlight;
            this.btn_incluir.FocusEnabled = false;
            this.btn_incluir.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btn_incluir.Image = ((System.Drawing.Image)(resources.GetObject("btn_incluir.Image")));
            this.btn_incluir.ImageAlign = System.Landix.ImageButton.Align.Center;
            this.btn_incluir.Location = new System.Drawing.Point(2, 1);
            this.btn_incluir.Name = "btn_incluir";
            this.btn_incluir.SelBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btn_incluir.Size = new System.Drawing.Size(77, 22);
            this.btn_incluir.TabIndex = 0;
            this.btn_incluir.Text = "Incluir";
            this.btn_incluir.TextAlign = System.Landix.ImageButton.Align.Right;
            this.btn_incluir.Unificar = true;
            this.btn_incluir.WordRap = false;
            this.btn_incluir.Click += new System.EventHandler(this.btn_incluir_Click);
            // 
            // dtg_mensagem
            // 
            this.dtg_mensagem.BackgroundColor = System.Drawing.SystemColors.Window;
            this.dtg_mensagem.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dtg_mensagem.Location = new System.Drawing.Point(0, 0);
            this.dtg_mensagem.Name = "dtg_mensagem";
            this.dtg_mensagem.RowHeadersVisible = false;
            this.dtg_mensagem.Size = new System.Drawing.Size(240, 96);
            this.dtg_mensagem.TabIndex = 2;
            this.dtg_mensagem.CurrentCellChanged += new System.EventHandler(this.dtg_mensagem_CurrentCellChanged);
            // 
            // rdb_ent_geral
            // 
            this.rdb_ent_geral.Font = new System.Drawing.Font("Tahoma", 8F);
            this.rdb_ent_geral.Location = new System.Drawing.Point(4, 22);
            this.rdb_ent_geral.Name = "rdb_ent_geral";
            this.rdb_ent_geral.Size = new System.Drawing.Size(104, 15);
            this.rdb_ent_geral.TabIndex = 9;
            this.rdb_ent_geral.Text = "Mensagem Geral";
            this.rdb_ent_geral.CheckedChanged += new System.EventHandler(this.rdb_ent_geral_CheckedChanged);
            // 
            // rdb_ent_cliente
            // 
            this.rdb_ent_cliente.Font = new System.Drawing.Font("Tahoma", 8F);
            this.rdb_ent_cliente.Location = new System.Drawing.Point(4, 40);
            this.rdb_ent_cliente.Name = "rdb_ent_cliente";
            this.rdb_ent_cliente.Size = new System.Drawing.Size(104, 15);
            this.rdb_ent_cliente.TabIndex = 10;
            this.rdb_ent_cliente.Text = "Sobre Cliente";
            this.rdb_ent_cliente.CheckedChanged += new System.EventHandler(this.rdb_ent_cliente_CheckedChanged);
            // 
            // rdb_sai_geral
            // 
            this.rdb_sai_geral.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rdb_sai_geral.Font = new System.Drawing.Font("Tahoma", 8F);
            this.rdb_sai_geral.Location = new System.Drawing.Point(127, 22);
            this.rdb_sai_geral.Name = "rdb_sai_geral";
            this.rdb_sai_geral.Size = new System.Drawing.Size(101, 15);
            this.rdb_sai_geral.TabIndex = 11;
            this.rdb_sai_geral.Text = "Mensagem Geral";
            this.rdb_sai_geral.CheckedChanged += new System.EventHandler(this.rdb_sai_geral_CheckedChanged);
            // 
            // rdb_sai_cliente
            // 
            this.rdb_sai_cliente.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.rdb_sai_cliente.Font = new System.Drawing.Font("Tahoma", 8F);
            this.rdb_sai_cliente.Location = new System.Drawing.Point(127, 40);
            this.rdb_sai_cliente.Name = "rdb_sai_cliente";
            this.rdb_sai_cliente.Size = new System.Drawing.Size(101, 15);
            this.rdb_sai_cliente.TabIndex = 12;
            this.rdb_sai_cliente.Text = "Sobre Cliente";
            this.rdb_sai_cliente.CheckedChanged += new System.EventHandler(this.rdb_sai_cliente_CheckedChanged);
            // 
            // label1
            // 
            this.label1.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label1.Location = new System.Drawing.Point(4, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(117, 13);
            this.label1.TabIndex = 14;
            this.label1.Text = "Caixa de Entrada";
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.label2.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.label2.Location = new System.Drawing.Point(127, 6);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 13);
            this.label2.TabIndex = 13;
            this.label2.Text = "Caixa de Saida";
            // 
            // btn_excluir
            // 
            this.btn_excluir.BackColor = System.Drawing.SystemColors.Window;
            this.btn_excluir.BorderColor = System.Drawing.Color.Black;
            this.btn_excluir.BorderWidth = 0F;
            this.btn_excluir.FillDirection = System.Landix.Ldx_GradientFill.FillDirection.LeftToRight;
            this.btn_excluir.FillEndColor = System.Drawing.Color.DodgerBlue;
            this.btn_excluir.FillStartColor = System.Drawing.Color.SeaShell;
            this.btn_excluir.FocusColor = System.Drawing.SystemColors.Highlight;
            this.btn_excluir.FocusEnabled = false;
            this.btn_excluir.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btn_excluir.Image = ((System.Drawing.Image)(resources.GetObject("btn_excluir.Image")));
            this.btn_excluir.ImageAlign = System.Landix.ImageButton.Align.Center;
            this.btn_excluir.Location = new System.Drawing.Point(160, 1);
            this.btn_excluir.Name = "btn_excluir";
            this.btn_excluir.SelBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.btn_excluir.Size = new System.Drawing.Size(77, 22);
            this.btn_excluir.TabIndex = 2;
            this.btn_excluir.Text = "Excluir";
            this.btn_excluir.TextAlign = System.Landix.ImageButton.Align.Right;
            this.btn_excluir.Unificar = true;
            this.btn_excluir.WordRap = false;
            this.btn_excluir.Click += new System.EventHandler(this.btn_excluir_Click);
            // 
            // Fo_Mensagem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 194);
            this.Controls.Add(this.panel5);
            this.Controls.Add(this.panel3);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "Fo_Mensagem";
            this.Text = "Mensagem";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Closed += new System.EventHandler(this.Fo_Mensagem_Closed);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Fo_Mensagem_Closing);
            this.panel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.panel5.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dtg_mensagem)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel panel2;
        public System.Windows.Forms.RadioButton rdb_sai_cliente;
        public System.Windows.Forms.RadioButton rdb_sai_geral;
        public System.Windows.Forms.RadioButton rdb_ent_cliente;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        public System.Windows.Forms.RadioButton rdb_ent_geral;
        private System.Windows.Forms.Panel panel5;
        public System.Windows.Forms.DataGridView dtg_mensagem;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.MenuItem menuItem1;
        private ImageButton btn_incluir;
        public ImageButton btn_editar;
        public ImageButton btn_excluir;

    }
}
