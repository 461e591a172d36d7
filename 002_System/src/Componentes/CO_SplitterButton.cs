/*
 * A Splitter that hosts a clickable Label centred along its length. Clicking the label toggles the
 * Visible flag of the panel in ButtonPanelHide and swaps the label's image between the hide and
 * show images. Both constructors build the label through CarregaButton, which loads the image list
 * and adds the label to the splitter's Controls. Dock and resize changes call AjustaTamanho, which
 * keeps the label ButtonHeight long and re-centres it for the current orientation. Each Button*
 * property writes its backing field and then pushes the value to the label, or rebuilds the whole
 * image list for the image-related properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;


namespace Componentes
{   
    /// <summary>
    /// Summary description for CO_SplitterButton.
    /// </summary>
    /// 
    public class CO_SplitterButton : Splitter
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Panel whose Visible flag a label click flips; while it is null, clicks change neither
        /// visibility nor image.
        /// </summary>
        private Panel _buttonPanelHide;
        private Color _buttonBackColor = System.Drawing.SystemColors.Control;
        /// <summary>
        /// Length of the label along the splitter, in pixels; the ButtonHeight setter keeps it at
        /// least 1.
        /// </summary>
        private int _buttonHeight = 115;
        private BorderStyle _buttonBorderStyle;
        private Image _buttonImageHide;
        private Image _buttonImageShow;
        private Color _buttonImageTransparentColor = Color.Magenta;
        /// <summary>
        /// The default 6 by 115 matches the 6-pixel thickness CarregaButton gives the splitter and
        /// the default label length.
        /// </summary>
        private Size _buttonImageSize = new Size(6, 115);
        private String _buttonText = "";
        private Font _buttonFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
        private Color _buttonForeColor = Color.Black;
        private System.Drawing.ContentAlignment _buttonTextAlign = System.Drawing.ContentAlignment.MiddleLeft;
        /// <summary>
        /// Created by the field initializer, so the label exists before any constructor body runs;
        /// the property setters write to it directly.
        /// </summary>
        private Label _button = new System.Windows.Forms.Label();
       
       

        /// <summary>
        /// Constructor padrão.
        /// </summary>
        public CO_SplitterButton() : base()
        {        
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            // Must follow InitializeComponent, because Dispose frees the label only when
            // components is non-null.
            CarregaButton();

        }

        /// <summary>
        /// Adds the splitter to the given container before building it, so the container disposes
        /// it together with its other components.
        /// </summary>
        public CO_SplitterButton(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);

            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            CarregaButton();
        }

        ///<summary>
        /// Realiza a manipulação da propriedade visible.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void click_Button(object sender, EventArgs e)
        {
            // With no target panel assigned, the click does nothing.
            if (_buttonPanelHide != null)
            {
                if (_buttonPanelHide.Visible)
                {
                    _buttonPanelHide.Visible = false;

                    // Hiding the panel shows the image that offers to bring it back. With both
                    // images loaded, the show image sits at index 1; with only the show image
                    // loaded, it sits at index 0.
                    if (_buttonImageShow != null && _button.ImageList.Images.Count > 1)
                        _button.ImageIndex = 1;
                    else if (_buttonImageShow != null && _button.ImageList.Images.Count > 0)
                        _button.ImageIndex = 0;
                    else
                    {
                        // -1 clears the label's image when no show image is loaded.
                        _button.ImageIndex = -1;
                    }
                }
                else
                {
                    _buttonPanelHide.Visible = true;

                    // Showing the panel brings back the hide image, which is always at index 0
                    // when loaded, because CarregaButtonImageList adds it first.
                    if (_buttonImageHide != null && _button.ImageList.Images.Count > 0)
                        _button.ImageIndex = 0;
                    else
                    {
                        _button.ImageIndex = -1;
                    }
                }
            }
        }


        /// <summary>
        /// Redeterminar o tamanho da imagem e botão quando o docking for alterado.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnDockChanged(EventArgs e)
        {
            // The label is resized before the base handler raises DockChanged, so listeners
            // already see it laid out for the new orientation.
            AjustaTamanho();
            base.OnDockChanged(e);
        }

        /// <summary>
        /// Redeterminar o tamanho da imagem e botão quando ocorrer alteração de tamanho.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnResize(EventArgs e)
        {
            // Same order as OnDockChanged: the label is laid out again before Resize is raised.
            AjustaTamanho();
            base.OnResize(e);
        }

        /// <summary>
        /// Muda o tamanho do botão e imagem com base nas propriedades vertical e horizontal.
        /// </summary>
        private void AjustaTamanho()
        {
            // Subtracted from the label's cross size so the label fits inside the splitter's own
            // border: 2 for FixedSingle, 4 for Fixed3D, 0 for None.
            int espessuraBorda = 0;

            if (this.BorderStyle == BorderStyle.FixedSingle)
            {
                espessuraBorda = 2;
            }
            else if (this.BorderStyle == BorderStyle.Fixed3D)
            {
                espessuraBorda = 4;
            }

            // A Top or Bottom dock means a horizontal splitter, so ButtonHeight becomes the
            // label's width and the label is centred horizontally; any other dock centres it
            // vertically instead.
            if (this.Dock == DockStyle.Top || this.Dock == DockStyle.Bottom)
            {
                _button.Anchor = AnchorStyles.Top | AnchorStyles.Bottom;
                _button.Width = _buttonHeight;
                _button.Height = this.Size.Height - espessuraBorda;
                // Integer division centres the label. For example, a width of 400 and a
                // ButtonHeight of 115 give 200 - 57 = 143, so the label spans x 143 to 258.
                _button.Location = new Point((int)(Decimal.Truncate(this.Size.Width / 2 - _buttonHeight / 2)), 0);
            }
            else
            {
                // Left|Right anchoring stretches the label with the splitter's width while keeping
                // its vertical position.
                _button.Anchor = AnchorStyles.Left | AnchorStyles.Right;
                _button.Width = this.Size.Width - espessuraBorda;
                _button.Height = _buttonHeight;
                _button.Location = new Point(0, (int)(Decimal.Truncate(this.Size.Height / 2 - _buttonHeight / 2)));
            }
        }

        /// <summary>
        /// Cria o botão que será manipulado
        /// </summary>
        private void CarregaButton()
        {
            // The splitter starts 6 pixels thick, the same as the width of the default image size.
            this.Width = 6;

            _button.Cursor = System.Windows.Forms.Cursors.Hand;
            // Width here is the splitter's 6 pixels, so the label fills the splitter's whole
            // thickness.
            _button.Width = Width;
            _button.Height = _buttonHeight;
            _button.BackColor = _buttonBackColor;
            _button.BorderStyle = _buttonBorderStyle;
            _button.TextAlign = _buttonTextAlign;
            _button.Font = _buttonFont;
            _button.ForeColor = _buttonForeColor;
            // Centred vertically, as for a Left or Right dock; AjustaTamanho repositions the label
            // when the dock or the size changes.
            _button.Location = new Point(0, (int)Decimal.Truncate(this.Size.Height / 2 - _buttonHeight / 2));
            _button.Anchor = AnchorStyles.Left | AnchorStyles.Right;
            // The image list must exist before CarregaButtonImageList and click_Button run,
            // because both read it without a null check.
            _button.ImageList = new ImageList();
            // DisposeSplitterButton detaches this handler again.
            _button.Click += new System.EventHandler(click_Button);

            CarregaButtonImageList();

           
            // Added last, so the label joins the splitter with every property already set.
            Controls.Add(_button);
        }

        /// <summary>
        /// Carrega as imagens do botão
        /// </summary>
        private void CarregaButtonImageList()
        {
            // Every image-related property setter calls this method, so the list is rebuilt from
            // scratch each time with the current size, depth and transparent colour.
            _button.ImageList.Images.Clear();
            _button.ImageList.ColorDepth = ColorDepth.Depth32Bit;
            // Size and depth are set before any image is added, so each image is stored at
            // ButtonImageSize.
            _button.ImageList.ImageSize = _buttonImageSize;

            _button.ImageList.TransparentColor = _buttonImageTransparentColor;

            // The hide image, when set, always takes index 0 and is shown at once. The show image
            // follows it, at index 1 if there is a hide image and at 0 otherwise, which is the
            // layout click_Button relies on.
            if (_buttonImageHide != null)
            {
                _button.ImageList.Images.Add(_buttonImageHide);
                _button.ImageIndex = 0;
            }
            if (_buttonImageShow != null)
                _button.ImageList.Images.Add(_buttonImageShow);

            // Repaints the label so a changed image appears at once.
            _button.Refresh();
        }

        /// <summary>
        /// Destrói o objeto no dispose do controle.
        /// </summary>
        private void DisposeSplitterButton()
        {
            if (_button != null)
            {
                _button.Click -= new System.EventHandler(click_Button);
                // Disposing the label does not dispose its image list.
                _button.ImageList.Dispose();
                _button.Dispose();
            }
        }

        /// <summary>
        /// Frees the label, its image list and the child controls only on an explicit dispose; on
        /// finalization only the base class runs.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                DisposeSplitterButton();
                this.Controls.Clear();
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
        }


        #region Properties

        /// <summary>
        /// Painel alvo para a manipulação da visibilidade..
        /// </summary>
        [Description("Painel que será manipulado pelo botão do componente")]
        [Category("Button")]
        [Browsable(true)]
        public Panel ButtonPanelHide
        {
            get
            {
                return _buttonPanelHide;
            }
            set
            {
                // Assigning a panel changes neither its visibility nor the current image; only a
                // click does that.
                _buttonPanelHide = value;
            }
        }

        /// <summary>
        /// Cor de fundo do botão.
        /// </summary>
        [Description("Cor de fundo do botão do componente")]
        [Category("Button")]
        [Browsable(true)]
        public Color ButtonBackColor
        {
            get
            {
                return _buttonBackColor;
            }
            set
            {
                _buttonBackColor = value;
                // Applied to the label at once, as are the other plain appearance properties
                // below.
                _button.BackColor = _buttonBackColor;
            }
        }

        /// <summary>
        /// Altura dos botões
        /// </summary>
        [Description("Tamanho vertical do botão do componente")]
        [Category("Button")]
        [Browsable(true)]
        public int ButtonHeight
        {
            get
            {
                return _buttonHeight;
            }
            set
            {
                // Zero or negative lengths become 1, so the label never gets a size that is not
                // positive; for example, -20 is stored as 1.
                if (value <= 0)
                    _buttonHeight = 1;
                else
                    _buttonHeight = value;

                // Lays out the label again right away with the new length.
                AjustaTamanho();
            }
        }

        /// <summary>
        /// Estilo da borda dos botões
        /// </summary>
        [Description("Estilo da borda do botão do componente")]
        [Category("Button")]
        [Browsable(true)]
        public BorderStyle ButtonBorderStyle
        {
            get
            {
                return _buttonBorderStyle;
            }
            set
            {
                _buttonBorderStyle = value;
                // This is the label's own border, separate from the splitter's BorderStyle that
                // AjustaTamanho measures.
                _button.BorderStyle = _buttonBorderStyle;
            }
        }

        /// <summary>
        /// Coloração de máscara da imagem <para>
        /// A cor determinada será mascarada e desprezada na ação do botão da imagem.</para>
        /// </summary>
        [Description("Cor de transparência da imagem do botão do componente")]
        [Category("Button")]
        [Browsable(true)]
        public Color ButtonImageTransparentColor
        {
            get
            {
                return _buttonImageTransparentColor;
            }
            set
            {
                _buttonImageTransparentColor = value;
                // Reloads all images so the list applies the new transparent colour.
                CarregaButtonImageList();
            }
        }

        /// <summary>
        /// Imagem básica incondicional de inicialização.<para>
        /// Primeira imagem que será exibida quando o usuário pode acionar o fechamento do campo</para>
        /// </summary>
        [Description("Imagem que será exibida no componente para indicar a ação para esconder o painel manipulado")]
        [Category("Button")]
        [Browsable(true)]
        public Image ButtonImageHide
        {
            get
            {
                return _buttonImageHide;
            }
            set
            {
                _buttonImageHide = value;
                // The reload shows index 0 again whenever a hide image is set, whatever state the
                // panel is in.
                CarregaButtonImageList();
            }
        }

        /// <summary>
        /// Imagem que será mostrada no estado de expansão do objeto 
        /// </summary>
        [Description("Imagem que será exibida no componente para indicar a ação para exibir o painel manipulado")]
        [Category("Button")]
        [Browsable(true)]
        public Image ButtonImageShow
        {
            get
            {
                return _buttonImageShow;
            }
            set
            {
                _buttonImageShow = value;
                CarregaButtonImageList();
            }
        }

        /// <summary>
        /// Tamanho da imagem dos botões
        /// </summary>
        [Description("Tamanho da imagem do botão do componente")]
        [Category("Button")]
        [Browsable(true)]
        public Size ButtonImageSize
        {
            get
            {
                return _buttonImageSize;
            }
            set
            {
                _buttonImageSize = value;
                // The images are added again at the new size; ImageList rejects a width or height
                // outside 1 to 256.
                CarregaButtonImageList();
            }
        }

        /// <summary>
        /// Texto do botão
        /// </summary>
        [Description("Texto do botão do componente")]
        [Category("Button")]
        [Browsable(true)]
        [DisplayName("ButtonText")]
        public string ButtonText
        {
            get
            {
                return _buttonText;
            }
            set
            {
                _buttonText = value;
                _button.Text = _buttonText;
            }
        }

        /// <summary>
        /// Fonte do texto
        /// </summary>
        [Description("Fonte do texto do botão do componente")]
        [Category("Button")]
        [Browsable(true)]
        public Font ButtonTextFont
        {
            get
            {
                return _buttonFont;
            }
            set
            {
                _buttonFont = value;
                _button.Font = _buttonFont;
            }
        }

        /// <summary>
        /// Cor da fonte do texto
        /// </summary>
        [Description("Cor da fonte do texto do botão do componente")]
        [Category("Button")]
        [Browsable(true)]
        public Color ButtonTextColor
        {
            get
            {
                return _buttonForeColor;
            }
            set
            {
                _buttonForeColor = value;
                _button.ForeColor = _buttonForeColor;
            }
        }

        /// <summary>
        /// Alinhamento do texto
        /// </summary>
        [Description("Alinhamento do texto do botão do componente")]
        [Category("Button")]
        [Browsable(true)]

        public ContentAlignment ButtonTextAlign
        {
            get
            {
                return _buttonTextAlign;
            }
            set
            {
                _buttonTextAlign = value;
                _button.TextAlign = _buttonTextAlign;
            }
        }
        #endregion
    }
}
