using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

/// <summary>
/// Summary description for CO_AccordionHeader
/// </summary>
namespace Componentes
{
    /// <summary>
    /// Clickable header that toggles the visibility of ControlManipulated and swaps its title image
    /// between the collapse and expand pictures.
    /// </summary>
    public class CO_AccordionHeader : UserControl
    {
        Control _controlManipulated;
        /// <summary>
        /// True means the linked control starts shown; clicks flip it.
        /// </summary>
        bool _controlExpanded = true;
        Image _headerImageCollapse;
        Image _headerImageExpand;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lbl_titulo;
        private System.Windows.Forms.Label lbl_icone;

        [Browsable(true),
        Category("AccordionHeader"),
        Description("Fonte do texto do Accordion Header")]
        public override Font Font
        {
            // Font and ForeColor read from the title label so the header and its text stay in
            // step.
            get { return lbl_titulo.Font; }
            set
            {
                base.Font = value;
                lbl_titulo.Font = value;
            }
        }

        [Browsable(true),
        Category("AccordionHeader"),
        Description("Cor da fonte do texto do Accordion Header")]
        public override Color ForeColor
        {
            get { return lbl_titulo.ForeColor; }
            set
            {
                base.ForeColor = value;
                lbl_titulo.ForeColor = value;
            }
        }

        [Browsable(true),
        Category("AccordionHeader"),
        Description("Indica se o control manipulado pelo Accordion Header iniciará expandido")]
        public bool ControlExpanded
        {
            get { return _controlExpanded; }
            // Only stored here; it takes effect at Load or on the next click, not immediately.
            set { _controlExpanded = value; }
        }

        [Browsable(true),
        Category("AccordionHeader"),
        Description("Control que será manipulado pelo Accordion Header")]
        public Control ControlManipulated
        {
            get { return _controlManipulated; }
            set { _controlManipulated = value; }
        }

        [Browsable(true),
        Category("AccordionHeader"),
        Description("Texto que será exibido no Accordion Header")]
        public string HeaderText
        {
            get { return lbl_titulo.Text; }
            set { lbl_titulo.Text = value; }
        }

        [Browsable(true),
        Category("AccordionHeader"),
        Description("Indica se o ícone do Accordion Header será exibido")]
        public bool HeaderIconShow
        {
            get { return lbl_icone.Visible; }
            set { lbl_icone.Visible = value; }
        }

        [Browsable(true),
        Category("AccordionHeader"),
        Description("Imagem do ícone do Accordion Header")]
        public Image HeaderIconImage
        {
            get { return lbl_icone.Image; }
            set { lbl_icone.Image = value; }
        }

        [Browsable(true),
        Category("AccordionHeader"),
        Description("Width do ícone do Accordion Header")]
        public int HeaderIconWidth
        {
            get { return lbl_icone.Width; }
            set { lbl_icone.Width = value; }
        }

        [Browsable(true),
        Category("AccordionHeader"),
        Description("Posicionamento do ícone do Accordion Header")]
        public AH_Position HeaderIconPosition
        {
            // Any Dock other than Right reads back as Left.
            get { return (lbl_icone.Dock == DockStyle.Right) ? AH_Position.Right : AH_Position.Left; }
            set { lbl_icone.Dock = (value == AH_Position.Right) ? DockStyle.Right : DockStyle.Left; }
        }

        [Browsable(true),
        Category("AccordionHeader"),
        Description("Imagem que será exibida para esconder o control manipulado")]
        public Image HeaderImageCollapse
        {
            get { return _headerImageCollapse; }
            set 
            { 
                _headerImageCollapse = value;
                // Shown straight away on the assumption the control starts expanded; Load replaces
                // it from the actual state.
                lbl_titulo.Image = _headerImageCollapse;
            }
        }

        [Browsable(true),
        Category("AccordionHeader"),
        Description("Imagem que será exibida para expandir o control manipulado")]
        public Image HeaderImageExpand
        {
            get { return _headerImageExpand; }
            set { _headerImageExpand = value; }
        }

        [Browsable(true),
        Category("AccordionHeader"),
        Description("Alinhamento das imagens de collapse/expand")]
        public ContentAlignment HeaderImageExpandCollapseAlign
        {
            get { return lbl_titulo.ImageAlign; }
            set { lbl_titulo.ImageAlign = value; }
        }

        public CO_AccordionHeader()
        {
            InitializeComponent();
        }

        private void AccordionHeader_Load(object sender, EventArgs e)
        {
            // Site is null outside the designer, so the linked control is hidden or shown only at
            // run time, not while editing the form.
            if (this.Site == null)
                ChangeExpandControlStatus(true);
        }

        private void lbl_titulo_Click(object sender, EventArgs e)
        {
            ChangeExpandControlStatus(false);
        }

        private void lbl_icone_Click(object sender, EventArgs e)
        {
            ChangeExpandControlStatus(false);
        }

        /// <summary>
        /// onLoad true applies the current state without flipping it; false toggles first. With no
        /// ControlManipulated set, clicks do nothing and the title image is left unchanged.
        /// </summary>
        void ChangeExpandControlStatus(bool onLoad)
        {
            if (_controlManipulated != null)
            {
                if (!onLoad)
                    _controlExpanded = !_controlExpanded;
                if (!_controlExpanded)
                {
                    _controlManipulated.Visible = false;
                    // When collapsed the expand image is shown, inviting the user to open it
                    // again, and the reverse when expanded.
                    lbl_titulo.Image = _headerImageExpand;
                }
                else
                {
                    _controlManipulated.Visible = true;
                    lbl_titulo.Image = _headerImageCollapse;
                }
            }
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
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
    }
}
