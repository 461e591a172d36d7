using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

/// <summary>
/// Summary description for CO_AccordionHeader
/// </summary>
namespace Componentes
{
    #region Planilha-de-implementação
    //CO_AccordionHeader - Font                        - Font        R/W
    //CO_AccordionHeader - ForeColor                   - Color       R/W
    //CO_AccordionHeader - ControlExpanded             - Bool        R/W
    //CO_AccordionHeader - ControlManipulated          - Control     R/W
    //CO_AccordionHeader - HeaderText                  - String      R/W
    //CO_AccordionHeader - HeaderIconShow              - Bool        R/W
    //CO_AccordionHeader - HeaderIconImage             - Image       R/W
    //CO_AccordionHeader - HeaderIconWidth             - int         R/W
    //CO_AccordionHeader - HeaderIconPosition          - AH_Position R/W
    //CO_AccordionHeader - HeaderImageCollapse         - Image       R/W
    //CO_AccordionHeader - HeaderImageExpand           - Image       R/W
    //CO_AccordionHeader - HeaderImageExpandCollapseAlign - ContentAlignment R/W
    #endregion

    /// <summary>
    /// Clickable header that toggles the visibility of ControlManipulated and swaps its title image
    /// between the collapse and expand pictures.
    /// </summary>
    public class CO_AccordionHeader : UserControl
    {
        #region +++  Declaração de variáveis  +++

        private System.ComponentModel.IContainer components;

        /// <summary>
        /// The control shown or hidden when the title or icon label is clicked; with none set,
        /// clicks do nothing.
        /// </summary>
        private Control _controlManipulated;
        private Image _headerImageCollapse;
        private Image _headerImageExpand;
        /// <summary>
        /// Fills the header and carries both the title text and the collapse/expand image.
        /// </summary>
        private System.Windows.Forms.Label lbl_titulo;
        /// <summary>
        /// Starts hidden with width 0, so HeaderIconWidth must be set for the icon to take up
        /// space.
        /// </summary>
        private System.Windows.Forms.Label lbl_icone;

        #endregion

        #region +++  Declaração de propriedades  +++

        [Browsable(true)]
        [Description("Fonte do texto do Accordion Header")]
        [Category("AccordionHeader")]
        public override Font Font
        {
            // The getter reads the title label. The setter also sets base.Font, which keeps the
            // font that AutoScaleMode.Font scales by in step with the title.
            // The getter reads the title label, so the value returned is the label's font, not the
            // base font.
            // Font and ForeColor read from the title label so the header and its text stay in
            // step.
            get { return lbl_titulo.Font; }
            set { base.Font = value; lbl_titulo.Font = value; }
        }

        [Browsable(true)]
        [Description("Cor da fonte do texto do Accordion Header")]
        [Category("AccordionHeader")]
        public override Color ForeColor
        {
            // Read from the title label, so a ForeColor set on the base alone is not what the
            // getter reports.
            get { return lbl_titulo.ForeColor; }
            set { base.ForeColor = value; lbl_titulo.ForeColor = value; }
        }

        /// <summary>
        /// Only the starting state: each click flips this field, so after clicks it reports the
        /// current state. Only stored here; it takes effect at Load or on the next click.
        /// </summary>
        [Browsable(true)]
        [Description("Indica se o control manipulado pelo Accordion Header iniciará expandido")]
        [Category("AccordionHeader")]
        public Boolean ControlExpanded
        {
            get { return _controlExpanded; }
            // Only stored here; it takes effect at Load or on the next click, not immediately.
            set { _controlExpanded = value; }
        }
        /// <summary>
        /// Defaults to true, so the manipulated control starts visible unless set otherwise.
        /// Starts true, so the managed control is shown at load unless the designer sets
        /// ControlExpanded to false.
        /// </summary>
        private bool _controlExpanded = true;

        [Browsable(true)]
        [Description("Control que será manipulado pelo Accordion Header")]
        [Category("AccordionHeader")]
        public Control ControlManipulated
        {
            set { _controlManipulated = value; }
            get { return _controlManipulated; }
        }

        [Browsable(true)]
        [Description("Texto que será exibido no Accordion Header")]
        [Category("AccordionHeader")]
        public String HeaderText
        {
            set { lbl_titulo.Text = value; }
            get { return lbl_titulo.Text; }
        }

        [Browsable(true)]
        [Description("Indica se o ícone do Accordion Header será exibido")]
        [Category("AccordionHeader")]
        public Boolean HeaderIconShow
        {
            // The label's Visible getter in Windows Forms also returns false while the header
            // itself is not shown.
            set { lbl_icone.Visible = value; }
            get { return lbl_icone.Visible; }
        }

        [Browsable(true)]
        [Description("Imagem do ícone do Accordion Header")]
        [Category("AccordionHeader")]
        public Image HeaderIconImage
        {
            set { lbl_icone.Image = value; }
            get { return lbl_icone.Image; }
        }

        [Browsable(true)]
        [Description("Width do ícone do Accordion Header")]
        [Category("AccordionHeader")]
        public int HeaderIconWidth
        {
            set { lbl_icone.Width = value; }
            get { return lbl_icone.Width; }
        }

        [Browsable(true)]
        [Description("Posicionamento do ícone do Accordion Header")]
        [Category("AccordionHeader")]
        public AH_Position HeaderIconPosition
        {
            set
            {
                // Any value other than Right docks the icon left, and the getter reports Left for
                // any dock other than Right.
                if (value == AH_Position.Right)
                    lbl_icone.Dock = DockStyle.Right;
                else
                    lbl_icone.Dock = DockStyle.Left;
            }
            get
            {
                if (lbl_icone.Dock == DockStyle.Right)
                    return AH_Position.Right;
                else
                    return AH_Position.Left;
            }
        }

        [Browsable(true)]
        [Description("Imagem que será exibida para esconder o control manipulado")]
        [Category("AccordionHeader")]
        public Image HeaderImageCollapse
        {
            set
            {
                _headerImageCollapse = value;
                // Shows the collapse image at once, matching the default expanded state. Load
                // replaces it if ControlExpanded is false.
                this.lbl_titulo.Image = _headerImageCollapse;
            }
            get { return _headerImageCollapse; }
        }

        [Browsable(true)]
        [Description("Imagem que será exibida para expandir o control manipulado")]
        [Category("AccordionHeader")]
        public Image HeaderImageExpand
        {
            // Only stored here; it reaches the title label when a click or the load step collapses
            // the managed control.
            set { _headerImageExpand = value; }
            get { return _headerImageExpand; }
        }

        [Browsable(true)]
        [Description("Alinhamento das imagens de collapse/expand")]
        [Category("AccordionHeader")]
        public ContentAlignment HeaderImageExpandCollapseAlign
        {
            // Applies to both the collapse and the expand image, since both are shown in
            // lbl_titulo.
            set { this.lbl_titulo.ImageAlign = value; }
            get { return this.lbl_titulo.ImageAlign; }
        }
        #endregion

        public CO_AccordionHeader()
        {
            InitializeComponent();
        }

        #region +++  Código de initialização  +++

        /// <summary>
        /// Site is null outside the designer, so the initial show or hide runs only at run time and
        /// never alters the managed control while designing.
        /// </summary>
        private void AccordionHeader_Load(object sender, EventArgs e)
        {
            // Site is null outside the designer. So the start state, and the hiding of the target,
            // happens only at run time, and the form under design keeps the target visible.
            // Site is null outside the designer, so the linked control is hidden or shown only at
            // run time, not while editing the form.
            if (this.Site == null)
                ChangeExpandControlStatus(true);
        }

        /// <summary>
        /// The two labels cover the whole header, which is why the clicks are taken on them and not
        /// on the UserControl itself.
        /// </summary>
        private void lbl_titulo_Click(object sender, EventArgs e)
        {
            ChangeExpandControlStatus(false);
        }

        private void lbl_icone_Click(object sender, EventArgs e)
        {
            ChangeExpandControlStatus(false);
        }

        #endregion

        /// <summary>
        /// Same rule as the panel version: onLoad applies the stored state without toggling, and a
        /// null ControlManipulated makes every call do nothing.
        /// </summary>
        private void ChangeExpandControlStatus(Boolean onLoad)
        {
            if (_controlManipulated != null)
            {
                if (onLoad == false)
                    _controlExpanded = !_controlExpanded;

                if (_controlExpanded == false)
                {
                    _controlManipulated.Visible = false;
                    // The image always shows what the next click will do: the expand image while
                    // the target is hidden.
                    this.lbl_titulo.Image = _headerImageExpand;
                }
                else
                {
                    _controlManipulated.Visible = true;
                    this.lbl_titulo.Image = _headerImageCollapse;
                }
            }
        }

        #region +++  Desinitialização  +++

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

        /// <summary> 
        /// O método necessário para suporte ao Designer - não modificar 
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
    }
}
