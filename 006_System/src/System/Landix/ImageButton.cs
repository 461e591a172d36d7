using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using Graph = System.Drawing.Graphics;

namespace System.Landix
{
    /// <summary>
    /// This control paints its own background, border, image and caption in OnPaint. Every visual
    /// property invalidates the control when set.
    /// </summary>
    [ToolboxBitmap(typeof(ImageButton))]
    [Description("Controle de desenho de botão")]
    [DesignTimeVisible(true)]
    public class ImageButton : UserControl
    {
        #region variaveis globais
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Button means the bottom side, as the rodape comments show.
        /// </summary>
        public enum Align
        {
            Left = 0,
            Right = 1,
            Top = 2,
            Button = 3,
            Center = 4
        }

        private Color endColorValue = Color.DodgerBlue;
        private Color startColorValue = Color.SeaShell;
        private bool bPushed;
        private Ldx_GradientFill.FillDirection fillDirectionValue;
        private bool _fillgradiente;
        private int startOffsetValue;
        private Bitmap bmDoubleBuffer;
        private int endOffsetValue;
        private float _borderwidth = 1;
        private Color _bordercolor = Color.Black;
        private Color _selbackcolor = Color.LightGray;
        private Image _image;
        private ImageButton.Align _imagealign;
        private bool _unificar;
        private bool _wordrap;
        private bool _focusenabled = false;
        #endregion

        #region Liberar Componentes
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion

        #region Inicializacao dos Componentes
        private void InitializeComponent()
        {           
                this.SuspendLayout();
                // ImageButton
                this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
                this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
                this.Name = "ImageButton";
                this.Size = new System.Drawing.Size(98, 23);
                this.ResumeLayout(false);
        }
        #endregion

        #region Metodos Publicos

        [Category("Appearance")]
        [Browsable(true)]
        [Description("Identifica se o componente deve selecionar o componente quando tiver focus")]
        public bool FocusEnabled
        {
            get
            {
                return _focusenabled;
            }
            set
            {
                _focusenabled = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [Description("Cor do componente quando tiver focus")]
        public Color FocusColor
        {
            get
            {
                return _focuscolor;
            }
            set
            {
                _focuscolor = value;
                Invalidate();
            }
        }
        //Propriedade
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Controle de Imagens")]
        public bool WordRap
        {
            get
            {
                return _wordrap;
            }
            set
            {
                _wordrap = value;
                Invalidate();
            }
        }

        //Propriedade
        [Category("Appearance")]
        [Browsable(true)]
        [Description("Controle de Imagens")]
        public bool Unificar
        {
            get
            {
                return _unificar;
            }
            set
            {
                _unificar = value;
                Invalidate();
            }
        }

        #region Serializa visual

        int EndOffset
        {
            get
            {
                return this.endOffsetValue;
            }
            set
            {
                this.endOffsetValue = value;
                Invalidate();
            }
        }

        Bitmap DoubleBufferImage
        {
            get
            {
                if (this.bmDoubleBuffer == null)
                {
                    // The bitmap is created lazily at the current client size. A zero width or
                    // height makes Bitmap throw.
                    this.bmDoubleBuffer = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
                }
                return this.bmDoubleBuffer;
            }
            set
            {
                // Replacing the cache disposes the previous bitmap, so callers must not keep a
                // reference to it.
                if (this.bmDoubleBuffer != null)
                {
                    this.bmDoubleBuffer.Dispose();
                }
                this.bmDoubleBuffer = value;
            }
        }

        /// <summary>
        /// Propriedade publica de FillEndColor
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(Color), "System.Drawing.Color.DodgerBlue")]
        [Description("Controle de cor de final de preencimento")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color FillEndColor
        {
            get
            {
                return this.endColorValue;
            }
            set
            {
                this.endColorValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Propriedade publica de FillStartColor
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(Color), "System.Drawing.Color.SeaShell")]
        [Description("Controle de cor de inicio de preencimento")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color FillStartColor
        {
            get
            {
                return this.startColorValue;
            }
            set
            {
                this.startColorValue = value;
                Invalidate();
            }
        }

        int StartOffset
        {
            get
            {
                return this.startOffsetValue;
            }
            set
            {
                this.startOffsetValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Propriedade publica de FillGradiente
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(bool), "false")]
        [Description("Controle de preencimento gradiente")]
        public bool FillGradiente
        {
            get
            {
                return this._fillgradiente;
            }
            set
            {
                this._fillgradiente = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Propriedade publica de Fill
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(Ldx_GradientFill.FillDirection), "System.Landix.Ldx_GradientFill.FillDirection.LeftToRight")]
        [Description("Controle de direção do preencimento gradiente")]
        public Ldx_GradientFill.FillDirection FillDirection
        {
            get
            {
                return this.fillDirectionValue;
            }
            set
            {
                this.fillDirectionValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Produz cor de fundo do componente
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(Color), "System.Drawing.Color.LightGray")]
        [Description("Controle de cor de fundo da seleção")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color SelBackColor
        {
            get
            {
                return this._selbackcolor;
            }
            set
            {
                // Unlike the other appearance setters, this one does not invalidate. The new color
                // appears on the next press.
                this._selbackcolor = value;
            }
        }

        private Color _focuscolor = System.Drawing.SystemColors.Highlight;



        /// <summary>
        /// Produz texto do botão
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(string), "")]
        [Description("Controle de texto do botão")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get
            {
                return _text;
            }
            set
            {
                _text = value;
                Invalidate();
            }
        }

        private string _text = "";
        private ImageButton.Align _textalign = ImageButton.Align.Center;

        /// <summary>
        /// Descobre alinhamento do texto
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(ImageButton), "System.Landix.ImageButton.Center")]
        [Description("Controle de direção de texto")]
        public ImageButton.Align TextAlign
        {
            get
            {
                return _textalign;
            }
            set
            {
                _textalign = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Descobre o tamanho da borda do componente
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(int), "1")]
        [Description("Controle de expessura de borda")]
        public float BorderWidth
        {
            get
            {
                return _borderwidth;
            }
            set
            {
                // Setting a custom border switches off the native border style so that only the
                // border painted in OnPaint is shown.
                BorderStyle = BorderStyle.None;
                _borderwidth = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Descobre a cor da borda do componente
        /// </summary>
        [Browsable(true)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(Color), "System.Drawing.Color.Black")]
        [Description("Controle de Cor da borda de borda")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BorderColor
        {
            get
            {
                return _bordercolor;
            }
            set
            {
                // Same as BorderWidth: the painted border replaces the native one.
                BorderStyle = BorderStyle.None;
                _bordercolor = value;
                Invalidate();
            }
        }

        //Propriedade
        [Browsable(true)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [DefaultValue(typeof(Image), "none")]
        [Description("Controle de Imagens")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [TypeConverter(typeof(Nullable))]
        public Image Image
        {
            get
            {
                return _image;
            }
            set
            {
                _image = value;
                Invalidate();
            }
        }

        //Propriedade
        [Browsable(true)]
        [Category("Appearance")]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof(ImageButton), "System.Landix.ImageButton.Left")]
        [Description("Controle de Alinhamento de imagem")]
        public ImageButton.Align ImageAlign
        {
            get
            {
                return _imagealign;
            }
            set
            {
                _imagealign = value;
                Invalidate();
            }
        }

        #endregion

        #region Construtores
        public ImageButton()
        {
            InitializeComponent();
        }
        #endregion

        #endregion
        #region Pintura do componente
        protected override void OnPaint(PaintEventArgs e)
        {
            Graph _Graph = e.Graphics;

            // The pushed state uses SelBackColor for the plain fill and always draws a border, at
            // least 1 px wide, even when BorderWidth is 0.
            if (bPushed == true)
            {
                //Desenha o fundo
                if (FillGradiente == true)
                {
                    DrawButton(_Graph, bPushed);
                }
                else
                {
                    _Graph.FillRectangle(new System.Drawing.SolidBrush(SelBackColor), 0, 0, Width, Height);
                }

                if (BorderWidth > 0)
                {
                    // The rectangle is drawn at Width - 1 and Height - 1 because DrawRectangle
                    // includes the right and bottom edges.
                    _Graph.DrawRectangle(new Pen(BorderColor, BorderWidth), 0, 0, Width - 1, Height - 1);
                }
                else
                {
                    _Graph.DrawRectangle(new Pen(BorderColor, 1), 0, 0, Width - 1, Height - 1);
                }
            }
            else
            {
                //Desenha o fundo
                if (FillGradiente == true)
                {
                    DrawButton(_Graph, bPushed);
                }
                else if (this.Focused && _focusenabled)
                {
                    _Graph.FillRectangle(new System.Drawing.SolidBrush(FocusColor), 0, 0, Width, Height);
                }
                else
                {
                    _Graph.FillRectangle(new System.Drawing.SolidBrush(BackColor), 0, 0, Width, Height);
                }

                if (BorderWidth > 0)
                {
                    _Graph.DrawRectangle(new Pen(BorderColor, BorderWidth), 0, 0, Width - 1, Height - 1);
                }
            }

            // In unified mode, image and text are laid out against each other by
            // DrawImageUnificado. Otherwise they are positioned independently and may overlap.
            if (_unificar == true)
            {
                DrawImageUnificado(_Graph);
            }
            else
            {
                //Desenha Imagem Caso exista
                if (Image != null)
                {
                    ImageAttributes _ImageAttributes = new ImageAttributes();
                    _ImageAttributes.SetColorKey(BackgroundImageColor(), BackgroundImageColor());

                    _Graph.DrawImage(Image, ImageArea(), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, _ImageAttributes);
                }

                //Desenha Texto caso exista
                if (Text.Length > 0)
                {
                    StringFormat _strformat = new StringFormat();
                    // TextArea sets the alignment and wrap flags on the format passed in and
                    // returns the layout rectangle.
                    RectangleF _textarea = TextArea(_Graph, ref _strformat);

                    _Graph.DrawString(Text, Font, new SolidBrush(ForeColor), _textarea, _strformat);
                }
            }

            base.OnPaint(e);
        }
        #endregion

        #region desenha imagem unificada
        /// <summary>
        /// Desenha Imagem de modo unificado
        /// </summary>
        void DrawImageUnificado(Graph _Graph)
        {
            StringFormat _strformat = new StringFormat();
            _strformat.FormatFlags = StringFormatFlags.NoWrap;
            if (_wordrap)
            {
                // Clearing the flags allows wrapping; NoWrap is the default.
                _strformat.FormatFlags = 0;
            }

            ImageButton.Align _imagealignnew = ImageAlign;

            // With no image, the text alignment decides the layout branch, so text alone follows
            // TextAlign.
            if (Image == null)
            {
                _imagealignnew = TextAlign;
            }


            Rectangle _rekimage = new Rectangle(0, 0, 0, 0);
            Rectangle _rektext = new Rectangle(0, 0, 0, 0);

            // There is a 2 px margin from the edges and a 3 px gap between image and text.
            int intespaco = 2;
            int intepiadas = 3;

            //Esquerda
            if (_imagealignnew == ImageButton.Align.Left)
            {
                if (Image != null)
                {
                    _rekimage.X = (int)(BorderWidth + intespaco);
                    // The image is centred vertically within the height less the border width.
                    _rekimage.Y = (int)((this.Height - BorderWidth - GetDimensaoDPIY(Image)) / 2);
                    _rekimage.Width = GetDimensaoDPIX(Image);
                    _rekimage.Height = GetDimensaoDPIY(Image);
                }

                // Whitespace-only text gets no rectangle. It stays at zero size and so draws
                // nothing.
                if ((this.Text.Trim().Length > 0))
                {

                    _rektext.X = intespaco;
                    if (_rekimage.Width > 0)
                    {
                        _rektext.X = _rekimage.X + _rekimage.Width + intepiadas;
                    }

                    _rektext.Y = intespaco;
                    _rektext.Width = this.Width - (intespaco * 2);
                    if (_rekimage.Width > 0)
                    {
                        _rektext.Width = (this.Width - _rektext.X) - (intepiadas * 2);

                    }
                    _rektext.Height = this.Height - (intespaco * 2);
                }

                _strformat.Alignment = StringAlignment.Near;
                _strformat.LineAlignment = StringAlignment.Center;

                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else if (_imagealignnew == ImageButton.Align.Right) //direita
            {
                if (Image != null)
                {
                    _rekimage.Width = GetDimensaoDPIX(Image);
                    _rekimage.Height = GetDimensaoDPIY(Image);
                }

                if ((this.Text.Trim().Length > 0))
                {
                    _rektext.Width = this.Width - (intespaco * 2);
                    if (_rekimage.Width > 0)
                    {
                        // The text width leaves room for the image, the 3 px gap and the margins.
                        // Example: Width 98 with a 16 px image gives 98 - 16 - 5 - 4 = 73.
                        _rektext.Width = ((this.Width - _rekimage.Width) - (intepiadas + intespaco)) - (intespaco * 2);
                    }
                    _rektext.Height = this.Height - (intespaco * 2);
                }

                _rekimage.X = (int)(this.Width - _rekimage.Width - BorderWidth - intespaco);
                _rekimage.Y = (int)((this.Height - BorderWidth - _rekimage.Height) / 2);

                _rektext.X = intespaco;
                _rektext.Y = intespaco;

                _strformat.Alignment = StringAlignment.Far;
                _strformat.LineAlignment = StringAlignment.Center;

                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else if (_imagealignnew == ImageButton.Align.Button) //rodape
            {
                if (Image != null)
                {
                    _rekimage.Width = GetDimensaoDPIX(Image);
                    _rekimage.Height = GetDimensaoDPIY(Image);
                }

                if ((this.Text.Trim().Length > 0))
                {
                    _rektext.Height = this.Height - (intespaco * 2);
                    if (_rekimage.Height > 0)
                    {
                        // The text height shrinks by the image height plus the gap. The text is
                        // anchored to the far (bottom) edge, but its rectangle starts at the top.
                        _rektext.Height = ((this.Height - _rekimage.Height) - intepiadas) - (intespaco * 2);
                    }
                    _rektext.Width = this.Width - (intespaco * 2);
                }

                _rekimage.X = (int)((this.Width - BorderWidth - _rekimage.Width) / 2);
                _rekimage.Y = (int)(this.Height - _rekimage.Height - BorderWidth - intespaco);

                _rektext.X = intespaco;
                _rektext.Y = intespaco;

                _strformat.Alignment = StringAlignment.Center;
                _strformat.LineAlignment = StringAlignment.Far;

                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else if (_imagealignnew == ImageButton.Align.Top) //topo
            {
                if (Image != null)
                {
                    _rekimage.Width = GetDimensaoDPIX(Image);
                    _rekimage.Height = GetDimensaoDPIY(Image);
                }

                if ((this.Text.Trim().Length > 0))
                {
                    _rektext.Height = this.Height - (intespaco * 2);
                    if (_rekimage.Height > 0)
                    {
                        _rektext.Height = ((this.Height - _rekimage.Height) - intepiadas) - (intespaco * 2);
                    }
                    _rektext.Width = this.Width - (intespaco * 2);
                }

                _rekimage.X = (int)((this.Width - BorderWidth - _rekimage.Width) / 2);
                _rekimage.Y = (int)(BorderWidth + intespaco);

                _rektext.X = intespaco;
                _rektext.Y = intespaco;
                // The text starts below the image when there is one, otherwise at the top margin.
                if (_rekimage.Height > 0)
                {
                    _rektext.Y = intespaco + _rekimage.Height + intepiadas;
                }

                _strformat.Alignment = StringAlignment.Center;
                _strformat.LineAlignment = StringAlignment.Near;

                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else
            {
                SizeF _tam = new SizeF(0, 0);
                //Centro

                if (Image != null)
                {
                    _rekimage.Width = GetDimensaoDPIX(Image);
                    _rekimage.Height = GetDimensaoDPIY(Image);
                }

                if ((this.Text.Trim().Length > 0))
                {
                    _tam = _Graph.MeasureString(this.Text, Font);
                    _rektext.Height = this.Height - (intespaco * 2);
                }

                // The image and the measured text are centred as one block. Example: Width 98,
                // BorderWidth 1, a 16 px image and 40 px of text give (98 - 1 - (16 + 3 + 40)) / 2
                // = 19.
                _rekimage.X = (int)((this.Width - BorderWidth - (_rekimage.Width + (_tam.Width > 0 ? intepiadas + _tam.Width : 0))) / 2);
                // If the block is wider than the control, X would go negative. It is clamped to
                // the 2 px margin so the image stays at the left edge.
                if (_rekimage.X < intespaco)
                {
                    _rekimage.X = intespaco;
                }
                _rekimage.Y = (int)((this.Height - BorderWidth - _rekimage.Height) / 2);

                _rektext.X = intespaco;
                _rektext.Width = this.Width - (intespaco * 2);
                if (_rekimage.Width > 0)
                {

                    _rektext.X = _rekimage.X + _rekimage.Width + intepiadas;
                    _rektext.Width = (this.Width - _rektext.X) - intespaco;
                }
                _rektext.Y = intespaco;

                _strformat.Alignment = StringAlignment.Near;
                _strformat.LineAlignment = StringAlignment.Center;

                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }

            //Desenha Imagem Caso exista
            if (Image != null)
            {
                // Image and text are shifted 1 px down-right while pushed to give a pressed look.
                if (bPushed == true)
                {
                    _rekimage.X += 1;
                    _rekimage.Y += 1;
                }

                ImageAttributes _ImageAttributes = new ImageAttributes();
                _ImageAttributes.SetColorKey(this.BackgroundImageColor(), BackgroundImageColor());

                _Graph.DrawImage(Image, _rekimage, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, _ImageAttributes);
            }

            //Desenha Texto caso exista
            if (Text.Length > 0)
            {
                if (bPushed == true)
                {
                    _rektext.X += 1;
                    _rektext.Y += 1;
                }

                _Graph.DrawString(Text, Font, new SolidBrush(ForeColor), _rektext, _strformat);
            }
        }
        #endregion
        #region Eventos de mouse

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Taking focus on press lets the Enter key and the focus highlight work after a click.
            bPushed = true;
            Focus();
            base.OnMouseDown(e);
            Invalidate();
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Mouse up always clears the pushed state, even when released outside the control.
            bPushed = false;
            base.OnMouseUp(e);
            Invalidate();
        }

        #endregion

        #region Eventos redesenhar o bitmap caso de redimensionamento
        //Eventos redesenhar o bitmap caso de redimensionamento
        protected override void OnResize(EventArgs e)
        {
            if (FillGradiente == true)
            {
                // The cached bitmap only matches the size at which it was created. It is recreated
                // here, and the DoubleBufferImage setter disposes the previous one. If
                // FillGradiente is off during a resize, the old size is kept.
                this.DoubleBufferImage = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
            }


            base.OnResize(e);
            Invalidate();
        }
        #endregion
        #region Eventos de focus
        protected override void OnGotFocus(EventArgs e)
        {
            if (_focusenabled == true)
            {
                // When FocusEnabled is false, the base focus handlers are not called, so GotFocus
                // and LostFocus are not raised.
                base.OnGotFocus(e);
                Invalidate();
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (_focusenabled == true)
            {
                // Losing focus clears a press that is held by the key or mouse.
                bPushed = false;
                base.OnLostFocus(e);
                Invalidate();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Enter is handled only with FocusEnabled. Other keys, and Enter when FocusEnabled is
            // off, do not call the base handler, so KeyDown is not raised for them.
            if (e.KeyCode == Keys.Return && _focusenabled == true)
            {
                bPushed = true;
                base.OnKeyDown(e);
                Invalidate();
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Return && _focusenabled == true)
            {
                bPushed = false;
                base.OnKeyUp(e);
                Invalidate();
                //On click
                this.OnClick(new EventArgs());
            }
        }
        #endregion

        #region Metodos locais
        /// <summary>
        /// Descobre a cor de fundo da imagem
        /// </summary>        
        Color BackgroundImageColor()
        {
            // The color key takes the image's top-left pixel as the transparent color, so every
            // pixel of that exact color is dropped when drawing. Image must be non-null here; both
            // callers check it first.
            Bitmap bm = new Bitmap(Image);
            return bm.GetPixel(0, 0);
        }

        /// <summary>
        /// Disenha a área da imagem
        /// </summary>        
        Rectangle ImageArea()
        {
            int _posX = 0;
            int _posY = 0;

            //Esquerda
            if (ImageAlign == ImageButton.Align.Left)
            {
                // The 2 matches the margin used in unified layout.
                _posX = Convert.ToInt32(BorderWidth + 2);
                _posY = Convert.ToInt32((this.Height - BorderWidth - GetDimensaoDPIY(Image)) / 2);
            }
            else if (ImageAlign == ImageButton.Align.Right) //direita
            {
                _posX = Convert.ToInt32(((this.Width - GetDimensaoDPIX(Image)) - BorderWidth) - 2);
                _posY = Convert.ToInt32((this.Height - BorderWidth - GetDimensaoDPIY(Image)) / 2);
            }
            else if (ImageAlign == ImageButton.Align.Top) //topo
            {
                _posX = Convert.ToInt32((this.Width - BorderWidth - GetDimensaoDPIX(Image)) / 2);
                _posY = Convert.ToInt32(BorderWidth + 2);
            }
            else if (ImageAlign == ImageButton.Align.Button) //rodape
            {
                _posX = Convert.ToInt32((this.Width - BorderWidth - GetDimensaoDPIX(Image)) / 2);
                _posY = Convert.ToInt32(this.Height - GetDimensaoDPIY(Image) - BorderWidth - 2);
            }
            else //Ao Centro
            {
                _posX = Convert.ToInt32((this.Width - BorderWidth - GetDimensaoDPIX(Image)) / 2);
                _posY = Convert.ToInt32((this.Height - BorderWidth - GetDimensaoDPIY(Image)) / 2);
            }

            // Pushed offsets the image by 1 px, matching the offset applied to the text.
            if (bPushed == false)
            {

                return new Rectangle(_posX, _posY, GetDimensaoDPIX(Image), GetDimensaoDPIY(Image));
            }
            else
            {

                return new Rectangle(_posX + 1, _posY + 1, GetDimensaoDPIX(Image), GetDimensaoDPIY(Image));
            }
        }

        int GetDimensaoDPIX(Image image)
        {
            // The scale factor is rounded to a whole number before multiplying. At 96 it is 1, at
            // 120 (1.25) it rounds to 1, and at 192 it is 2, so a 16x16 image stays 16x16 until
            // the setting reaches about 144.
            return image.Width * Convert.ToInt32(this.AutoScaleDimensions.Width / 96);
        }

        int GetDimensaoDPIY(Image image)
        {
            return image.Height * Convert.ToInt32(this.AutoScaleDimensions.Height / 96);
        }


        /// <summary>
        /// Desenha área de texto
        /// </summary>
        RectangleF TextArea(Graph _Graph, ref StringFormat _strformat)
        {
            _strformat.FormatFlags = StringFormatFlags.NoWrap;

            if (_wordrap)
            {
                // NoClip also drops NoWrap, so wrapped text may paint outside the layout
                // rectangle.
                _strformat.FormatFlags = StringFormatFlags.NoClip;
            }

            float _posX = BorderWidth;
            float _posY = BorderWidth;

            //Esquerda
            if (TextAlign == ImageButton.Align.Left)
            {
                _strformat.Alignment = StringAlignment.Near;
                _strformat.LineAlignment = StringAlignment.Center;

                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else if (TextAlign == ImageButton.Align.Right) //direita
            {
                _strformat.Alignment = StringAlignment.Far;
                _strformat.LineAlignment = StringAlignment.Center;

                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else if (TextAlign == ImageButton.Align.Top) //topo
            {
                _strformat.Alignment = StringAlignment.Center;
                _strformat.LineAlignment = StringAlignment.Near;


                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }

            }
            else if (TextAlign == ImageButton.Align.Button) //rodape
            {
                _strformat.Alignment = StringAlignment.Center;
                _strformat.LineAlignment = StringAlignment.Far;
                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else //Ao Centro
            {
                _strformat.Alignment = StringAlignment.Center;
                _strformat.LineAlignment = StringAlignment.Center;

                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }

            if (bPushed == false)
            {
                // The text rectangle starts at the border width but keeps the full control size,
                // so it extends past the right and bottom edges by that amount.
                return new RectangleF(_posX, _posY, Width, Height);
            }
            else
            {
                return new RectangleF(_posX + 1, _posY + 1, Width, Height);
            }
        }

        /// <summary>
        /// Desenha botão de preencimento
        /// </summary>
        void DrawButton(Graph gr, bool pressed)
        {
            // The gradient is painted into the cached bitmap and then copied to the screen. The
            // cache is sized to the client area when it is first read and again on each resize
            // while FillGradiente is on.
            Graph formGraphics = Graph.FromImage(DoubleBufferImage);
            Rectangle fillBounds = this.ClientRectangle;

            // Offsets shorten the fill along the gradient axis only. Any direction other than
            // LeftToRight is treated as vertical.
            if (this.fillDirectionValue == Ldx_GradientFill.FillDirection.LeftToRight)
            {
                fillBounds.X = this.startOffsetValue;
                fillBounds.Width = fillBounds.Width - this.startOffsetValue - this.endOffsetValue;
            }
            else
            {
                fillBounds.Y = this.startOffsetValue;
                fillBounds.Height = fillBounds.Height - this.startOffsetValue - this.endOffsetValue;
            }
            // Swapping the start and end colors when pressed inverts the gradient, which is what
            // shows the pushed state.
            Ldx_GradientFill.Fill(formGraphics,
                                    fillBounds,
                                    pressed ? this.endColorValue : this.startColorValue,
                                    pressed ? this.startColorValue : this.endColorValue,
                                    this.fillDirectionValue);

            gr.DrawImage(this.DoubleBufferImage, 0, 0);

            formGraphics.Dispose();
        }

        #endregion

    }
}
