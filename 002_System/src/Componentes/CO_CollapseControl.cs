using System;
using System.Drawing;
using System.Windows.Forms;

namespace Componentes
{
    public partial class CO_CollapseControl : Panel
    {
        #region Propriedades
        /// <summary>
        /// Hidden from the designer because the displayed image is driven by ImageCollapse and
        /// ImageExpand.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        public override System.Drawing.Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        private Image _imageCollapse;
        [System.ComponentModel.Description("Imagem que será exibida para esconder o control manipulado")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("CollapseControl")]
        public Image ImageCollapse
        {
            get { return _imageCollapse; }
            set
            {
                _imageCollapse = value;
                // Shown at once because the control starts expanded by default. ImageExpand is
                // only shown after a collapse.
                base.BackgroundImage = _imageCollapse;
            }
        }

        [System.ComponentModel.BrowsableAttribute(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        private Image _imageExpand;
        [System.ComponentModel.Description("Imagem que será exibida para expandir o control manipulado")]
        [System.ComponentModel.Category("CollapseControl")]
        [System.ComponentModel.Browsable(true)]
        public Image ImageExpand
        {
            get { return _imageExpand; }
            set
            {
                _imageExpand = value;
            }
        }
        private Control _controlManipulated;
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Description("Control que será manipulado pelo CollapseControl")]
        [System.ComponentModel.Category("CollapseControl")]
        public Control ControlManipulated
        {
            get { return _controlManipulated; }
            set { _controlManipulated = value; }
        }

        /// <summary>
        /// Holds the initial state until the first paint applies it. After that it tracks the
        /// current state and flips on each click.
        /// </summary>
        private bool _controlExpanded = true;
        [System.ComponentModel.Description("Indica se o control manipulado pelo CollapseControl iniciará expandido")]
        [System.ComponentModel.Browsable(true)]
        [System.ComponentModel.Category("CollapseControl")]
        public bool ControlExpanded
        {
            get { return _controlExpanded;  }
            set { _controlExpanded = value; }
        }              		
        #endregion

        public CO_CollapseControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The initial state is applied on the first Paint rather than in the constructor. This
        /// lets ControlManipulated and ControlExpanded, which are set after construction, be in
        /// place first.
        /// </summary>
        private bool primeiroPaint = true;
        private void CO_CollapseControl_Click(object sender, EventArgs e)
        {
            ChangeExpandControlStatus(false);
        }

        void CO_CollapseControl_Paint(object sender, PaintEventArgs e)
        {
            if (primeiroPaint)
            {
                ChangeExpandControlStatus(true);
                // Cleared so that later repaints do not reapply or reset the state.
                primeiroPaint = false;
            }
        }

        private void ChangeExpandControlStatus(bool onLoad)
        {
            // With no manipulated control, clicks and paints do nothing, and the expanded flag is
            // not toggled.
            if (_controlManipulated != null)
            {
                // On load the stored state is applied as is; only a click flips it.
                if (!onLoad)
                    _controlExpanded = !_controlExpanded;
                if (!_controlExpanded)
                {
                    _controlManipulated.Visible = false;
                    // When collapsed, the button shows the image used to expand again.
                    base.BackgroundImage = _imageExpand;
                }
                else
                {
                    _controlManipulated.Visible = true;
                    base.BackgroundImage = _imageCollapse;
                }
            }
        }
    }
}
