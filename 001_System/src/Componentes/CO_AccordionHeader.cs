using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Componentes
{
    public partial class CO_AccordionHeader : UserControl
    {
        /// <summary>
        /// The control shown or hidden when the title or icon label is clicked; with none set,
        /// clicks do nothing.
        /// </summary>
        private Control _controlManipulated;
        private Image   _headerImageCollapse;
        private Image   _headerImageExpand;
        /// <summary>
        /// Starts true, so the managed control is shown at load unless the designer sets
        /// ControlExpanded to false.
        /// </summary>
        private bool    _controlExpanded = true;

        [Browsable(true), Description("Fonte do texto do Accordion Header"), Category("AccordionHeader")]
        public override Font Font
        {
            // The getter reads the title label, so the value returned is the label's font, not the
            // base font.
            get { return lbl_titulo.Font; }
            set
            {
                base.Font = value;
                lbl_titulo.Font = value;
            }
        }

        [Browsable(true), Description("Cor da fonte do texto do Accordion Header"), Category("AccordionHeader")]
        public override Color ForeColor
        {
            get { return lbl_titulo.ForeColor; }
            set
            {
                base.ForeColor = value;
                lbl_titulo.ForeColor = value;
            }
        }

        /// <summary>
        /// Only the starting state: each click flips this field, so after clicks it reports the
        /// current state.
        /// </summary>
        [Category("AccordionHeader"), Description("Indica se o control manipulado pelo Accordion Header iniciará expandido"), Browsable(true)]
        public bool ControlExpanded
        {
            get { return _controlExpanded; }
            set { _controlExpanded = value; }
        }

        [Browsable(true), Description("Control que será manipulado pelo Accordion Header"), Category("AccordionHeader")]
        public Control ControlManipulated
        {
            get { return _controlManipulated; }
            set { _controlManipulated = value; }
        }

        [Browsable(true), Category("AccordionHeader"), Description("Texto que será exibido no Accordion Header")]
        public string HeaderText
        {
            get { return lbl_titulo.Text; }
            set { lbl_titulo.Text = value; }
        }

        [Category("AccordionHeader"), Description("Indica se o ícone do Accordion Header será exibido"), Browsable(true)]
        public bool HeaderIconShow
        {
            get { return lbl_icone.Visible; }
            set { lbl_icone.Visible = value; }
        }

        [Description("Imagem do ícone do Accordion Header"), Browsable(true), Category("AccordionHeader")]
        public Image HeaderIconImage
        {
            get { return lbl_icone.Image; }
            set { lbl_icone.Image = value; }
        }

        [Category("AccordionHeader"), Browsable(true), Description("Width do ícone do Accordion Header")]
        public int HeaderIconWidth
        {
            get { return lbl_icone.Width; }
            set { lbl_icone.Width = value; }
        }

        [Category("AccordionHeader"), Description("Posicionamento do ícone do Accordion Header"), Browsable(true)]
        public AH_Position HeaderIconPosition
        {
            get
            {
                // Any dock other than Right, including Left, reads back as Left, matching the
                // setter.
                if (lbl_icone.Dock != DockStyle.Right)
                    return AH_Position.Left;
                return AH_Position.Right;
            }
            set { lbl_icone.Dock = value == AH_Position.Right ? DockStyle.Right : DockStyle.Left; }
        }

        [Description("Imagem que será exibida para esconder o control manipulado"), Category("AccordionHeader"), Browsable(true)]
        public Image HeaderImageCollapse
        {
            get { return _headerImageCollapse; }
            // The collapse image is shown while the managed control is expanded, so it goes on the
            // title label right away.
            set
            {
                _headerImageCollapse = value;
                lbl_titulo.Image = _headerImageCollapse;
            }
        }

        [Category("AccordionHeader"), Browsable(true), Description("Imagem que será exibida para expandir o control manipulado")]
        public Image HeaderImageExpand
        {
            get { return _headerImageExpand; }
            // Only stored here; it reaches the title label when a click or the load step collapses
            // the managed control.
            set { _headerImageExpand = value; }
        }

        [Browsable(true), Category("AccordionHeader"), Description("Alinhamento das imagens de collapse/expand")]
        public ContentAlignment HeaderImageExpandCollapseAlign
        {
            get { return lbl_titulo.ImageAlign; }
            set { lbl_titulo.ImageAlign = value; }
        }

        public CO_AccordionHeader()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Site is null outside the designer, so the initial show or hide runs only at run time and
        /// never alters the managed control while designing.
        /// </summary>
        private void AccordionHeader_Load(object sender, EventArgs e)
        {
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
        /// With onLoad true the stored state is applied as is; otherwise it is flipped first, as on
        /// a click.
        /// </summary>
        private void ChangeExpandControlStatus(bool onLoad)
        {
            if (_controlManipulated == null)
                return;

            if (!onLoad)
                _controlExpanded = !_controlExpanded;

            // Collapsed shows the expand image and expanded shows the collapse image, so the icon
            // offers the opposite action.
            if (!_controlExpanded)
            {
                _controlManipulated.Visible = false;
                lbl_titulo.Image = _headerImageExpand;
                return;
            }

            _controlManipulated.Visible = true;
            lbl_titulo.Image = _headerImageCollapse;
        }
    }
}
