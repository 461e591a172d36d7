using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace Componentes
{
    #region Planilha-de-implementação
    //CO_CollapseControl - ControlExpanded         - Bool     R/W
    //CO_CollapseControl - ControlManipulated      - Control  R/W
    //CO_CollapseControl - ImageCollapse           - Image    R/W
    //CO_CollapseControl - ImageExpand             - Image    R/W
    #endregion

    /// <summary>
    /// Clickable panel that shows or hides ControlManipulated and shows as its background the
    /// image of the next action (collapse or expand).
    /// </summary>
    public class CO_CollapseControl : Panel
    {
        #region +++  Declaração de variáveis  +++

        private System.ComponentModel.IContainer components;

        private Image _imageCollapse;
        private Image _imageExpand;
        private Control _controlManipulated;
        /// <summary>
        /// Stays true until the first paint, so the start state from ControlExpanded is applied
        /// once and later repaints do not reset it.
        /// The initial state is applied on the first Paint rather than in the constructor. This
        /// lets ControlManipulated and ControlExpanded, which are set after construction, be in
        /// place first.
        /// </summary>
        private bool primeiroPaint = true;

        #endregion

        #region +++  Declaração de propriedades  +++

        /// <summary>
        /// Hidden from the designer because the control sets its own background from ImageCollapse
        /// and ImageExpand, and any state change overwrites a value set here.
        /// </summary>
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

        [Category("CollapseControl")]
        [Description("Imagem que será exibida para esconder o control manipulado")]
        [Browsable(true)]
        public Image ImageCollapse
        {
            set
            {
                _imageCollapse = value;
                // Shows the collapse image at once, matching the default expanded state. The first
                // paint replaces it if ControlExpanded is false.
                this.BackgroundImage = _imageCollapse;
            }
            get { return _imageCollapse; }
        }

        [Category("CollapseControl")]
        [Description("Imagem que será exibida para expandir o control manipulado")]
        [Browsable(true)]
        public Image ImageExpand
        {
            set { _imageExpand = value; }
            get { return _imageExpand; }
        }

        [Category("CollapseControl")]
        [Description("Control que será manipulado pelo CollapseControl")]
        [Browsable(true)]
        public Control ControlManipulated
        {
            set { _controlManipulated = value; }
            get { return _controlManipulated; }
        }

        [Category("CollapseControl")]
        [Description("Indica se o control manipulado pelo CollapseControl iniciará expandido")]
        [Browsable(true)]
        public Boolean ControlExpanded
        {
            get { return _controlExpanded; }
            set { _controlExpanded = value; }
        }
        /// <summary>
        /// Defaults to true, so the manipulated control starts visible unless set otherwise.
        /// Holds the initial state until the first paint applies it. After that it tracks the
        /// current state and flips on each click.
        /// </summary>
        private bool _controlExpanded = true;

        #endregion

        public CO_CollapseControl()
        {
            InitializeComponent();
        }

        #region +++  Código de initialização  +++

        private void CO_CollapseControl_Click(object sender, EventArgs e)
        {
            ChangeExpandControlStatus(false);
        }

        private void CO_CollapseControl_Paint(object sender, PaintEventArgs e)
        {
            // Paint comes after the designer code of the hosting form has assigned
            // ControlManipulated and ControlExpanded, which the constructor cannot see yet.
            if (primeiroPaint)
            {
                ChangeExpandControlStatus(true);
                // Cleared so that later repaints do not reapply or reset the state.
                primeiroPaint = false;
            }
        }

        #endregion

        /// <summary>
        /// With onLoad true the stored state is applied without toggling; with false it is flipped
        /// first. If ControlManipulated is null at the first paint, the start state is never
        /// applied and the first click after assignment toggles from the stored value.
        /// </summary>
        private void ChangeExpandControlStatus(Boolean onLoad)
        {
            // With no manipulated control, clicks and paints do nothing, and the expanded flag is
            // not toggled.
            if (_controlManipulated != null)
            {
                if (onLoad == false)
                    _controlExpanded = !_controlExpanded;

                if (_controlExpanded == false)
                {
                    _controlManipulated.Visible = false;
                    // The image always shows what the next click will do: the expand image while
                    // the control is hidden.
                    this.BackgroundImage = _imageExpand;
                }
                else
                {
                    _controlManipulated.Visible = true;
                    this.BackgroundImage = _imageCollapse;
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
            this.SuspendLayout();
            //
            // CO_CollapseControl 
            //  	
            this.BackgroundImageLayout = ImageLayout.Center;
            this.Cursor = Cursors.Hand;
            this.Paint += new PaintEventHandler(this.CO_CollapseControl_Paint);
            this.Click += new System.EventHandler(this.CO_CollapseControl_Click);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
