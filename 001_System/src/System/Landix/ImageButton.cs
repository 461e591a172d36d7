/*
 * Draws a clickable button entirely by hand, with a solid, focus-coloured or gradient background,
 * an optional border, an optional image and a caption. OnPaint fills the background, draws the
 * border, then places image and text. Either ImageArea and TextArea position each on its own, or
 * DrawImageUnificado lays them out as one group when Unificar is set. The bPushed flag is set by
 * mouse-down or Enter key-down and cleared on release or focus loss; while it is set, the image
 * and text shift one pixel right and down. Each appearance setter but SelBackColor stores its
 * value and calls Invalidate, so the change shows on the next paint. The gradient is drawn into a
 * cached bitmap that FillGradiente and OnResize throw away or rebuild.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace System.Landix
{
    /// <summary>
    /// ToolboxBitmap, DesignTimeVisible and Description only affect how the designer lists the
    /// control, not how it paints.
    /// </summary>
    [ToolboxBitmap(typeof (ImageButton))]
    [DesignTimeVisible(true)]
    [Description("Controle de desenho de botão")]
    public class ImageButton : UserControl
    {
        #region Propriedades

        #region Componente

        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private IContainer components;

        #endregion

        #region GradientFill

        private Color endColorValue = Color.DodgerBlue;
        private Color startColorValue = Color.SeaShell;
        /// <summary>
        /// True between press and release by mouse or Enter key. It picks SelBackColor or the
        /// reversed gradient, and adds the one-pixel shift to image and text.
        /// </summary>
        private bool bPushed;
        /// <summary>
        /// A float, so image and text positions built from it are rounded back to whole pixels.
        /// </summary>
        private float _borderwidth = 1;
        private Color _bordercolor = Color.Black;
        private Color _selbackcolor = Color.LightGray;
        /// <summary>
        /// Backing store for the overridden Text property. The caption painted is always this
        /// value.
        /// </summary>
        private string _text = "";
        private Align _textalign = Align.Center;
        /// <summary>
        /// Never assigned in the constructor, so it starts at the enum's zero value until
        /// FillDirection is set.
        /// </summary>
        private Ldx_GradientFill.FillDirection fillDirectionValue;
        private bool _fillgradiente;
        /// <summary>
        /// With endOffsetValue, narrows the band DrawButton fills with the gradient. Both stay 0
        /// unless the private offset properties are set.
        /// </summary>
        private int startOffsetValue;
        /// <summary>
        /// Cached surface the gradient is painted into before being copied onto the control. Read
        /// and replaced only through DoubleBufferImage.
        /// </summary>
        private Bitmap bmDoubleBuffer;
        private int endOffsetValue;
        private Color _focuscolor = SystemColors.Highlight;
        private Image _image = null;
        private Align _imagealign = Align.Left;
        private bool _unificar = false;
        private bool _wordrap = false;
        private bool _focusenabled = false;

        #endregion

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

        #region Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ImageButton
            // 
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.AutoScaleDimensions = new SizeF(96, 96);
            this.Name = "ImageButton";
            this.Size = new Size(98, 23);
            this.ResumeLayout(false);
        }

        #endregion

        #endregion

        #region Metodos

        #region Evento

        /// <summary>
        /// Button is the bottom position. The value names are part of the public API, so renaming
        /// them breaks callers and designer files.
        /// Button means the bottom side, as the rodape comments show.
        /// </summary>
        public enum Align
        {
            Left = 0,
            Right = 1,
            Top = 2,
            Button = 3,
            /// <summary>
            /// Every layout method tests Left, Right, Top and Button and sends anything else to its
            /// final branch, so Center and any undefined value lay out the same way.
            /// </summary>
            Center = 4
        }

        /// <summary>
        /// Besides the focus colour, this flag controls whether focus changes and the Enter key are
        /// handled at all (see OnGotFocus, OnLostFocus, OnKeyDown and OnKeyUp).
        /// </summary>
        [Browsable(true)]
        [Description("Identifica se o componente deve selecionar o componente quando tiver focus")]
        [Category("Appearance")]
        public bool FocusEnabled
        {
            get { return _focusenabled; }
            set
            {
                _focusenabled = value;
                Invalidate();
            }
        }

        [Description("Cor do componente quando tiver focus")]
        [Browsable(true)]
        [Category("Appearance")]
        public Color FocusColor
        {
            get { return _focuscolor; }
            set
            {
                _focuscolor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// In the separate layout it swaps NoWrap for NoClip. In the unified layout it clears all
        /// format flags. In both it forces centred, top-aligned text for every alignment.
        /// </summary>
        [Browsable(true)]
        [Description("Controle de Imagens")]
        [Category("Appearance")]
        public bool WordRap
        {
            get { return _wordrap; }
            set
            {
                _wordrap = value;
                Invalidate();
            }
        }

        /// <summary>
        /// When true, OnPaint hands image and text to DrawImageUnificado, which places them
        /// relative to each other. When false, ImageArea and TextArea place them on their own, so
        /// they may overlap.
        /// </summary>
        [Description("Controle de Imagens")]
        [Browsable(true)]
        [Category("Appearance")]
        public bool Unificar
        {
            get { return _unificar; }
            set
            {
                _unificar = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Trimmed from the far end of the gradient band in DrawButton: from the right for
        /// LeftToRight, from the bottom otherwise.
        /// </summary>
        private int EndOffset
        {
            get { return endOffsetValue; }

            set
            {
                endOffsetValue = value;
                Invalidate();
            }
        }

        /// <summary>
        /// Setting this property disposes the previous bitmap before storing the new one, so
        /// callers must not keep a reference to the old one.
        /// The bitmap is created lazily at the current client size. The setter disposes the
        /// previous bitmap, so assigning is the only way it is replaced.
        /// </summary>
        private Bitmap DoubleBufferImage
        {
            get
            {
                if (bmDoubleBuffer == null)
                {
                    // ClientSize must be positive here, because a Bitmap cannot be built with a
                    // zero width or height. OnResize checks both sizes before rebuilding for this
                    // reason.
                    bmDoubleBuffer = new Bitmap(ClientSize.Width, ClientSize.Height);
                }
                return bmDoubleBuffer;
            }

            set
            {
                if (bmDoubleBuffer != null)
                {
                    bmDoubleBuffer.Dispose();
                }

                bmDoubleBuffer = value;
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof (Color), "System.Drawing.Color.DodgerBlue")]
        [Category("Appearance")]
        [Description("Controle de cor de final de preencimento")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [NotifyParentProperty(true)]
        public Color FillEndColor
        {
            get { return endColorValue; }

            set
            {
                endColorValue = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof (Color), "System.Drawing.Color.SeaShell")]
        [Category("Appearance")]
        [Description("Controle de cor de inicio de preencimento")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public Color FillStartColor
        {
            get { return startColorValue; }

            set
            {
                startColorValue = value;
                Invalidate();
            }
        }

        private int StartOffset
        {
            get { return startOffsetValue; }

            set
            {
                startOffsetValue = value;
                Invalidate();
            }
        }

        [Description("Controle de preencimento gradiente")]
        [DefaultValue(typeof (bool), "false")]
        [Browsable(true)]
        [NotifyParentProperty(true)]
        [Category("Appearance")]
        public bool FillGradiente
        {
            get
            {
                return _fillgradiente;
            }

            set
            {
                _fillgradiente = value;
                // Assigning null disposes the cached bitmap, so the next DrawButton builds a fresh
                // one at the current client size rather than reusing one from an earlier size.
                DoubleBufferImage = null;
                Invalidate();
            }
        }

        [Browsable(true)]
        [NotifyParentProperty(true)]
        [DefaultValue(typeof (Ldx_GradientFill.FillDirection), "System.Landix.Ldx_GradientFill.FillDirection.LeftToRight")]
        [Description("Controle de direção do preencimento gradiente")]
        [Category("Appearance")]
        public Ldx_GradientFill.FillDirection FillDirection
        {
            get { return fillDirectionValue; }

            set
            {
                fillDirectionValue = value;
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof (Color), "System.Drawing.Color.LightGray")]
        [Category("Appearance")]
        [Description("Controle de cor de fundo da seleção")]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public Color SelBackColor
        {
            get { return _selbackcolor; }

            set
            {
                // No Invalidate here, unlike the other setters, so a new colour appears only at
                // the next repaint, typically the next press.
                _selbackcolor = value;
            }
        }

        [NotifyParentProperty(true)]
        [Description("Controle de texto do botão")]
        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof (string), "")]
        [Category("Appearance")]
        public override string Text
        {
            get { return _text; }

            set
            {
                // Paint code calls Text.Length and Text.Trim(), so the value must not be null.
                // Base Control.Text is never assigned.
                _text = value;
                Invalidate();
            }
        }

        [NotifyParentProperty(true)]
        [DefaultValue(typeof(ImageButton), "System.Landix.ImageButton.Center")]
        [Description("Controle de direção de texto")]
        [Browsable(true)]
        [Category("Appearance")]
        public Align TextAlign
        {
            // Used for the caption's StringFormat in TextArea. In the unified layout it is only
            // consulted when Image is null.
            get { return _textalign; }

            set
            {
                _textalign = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof (int), "1")]
        [Category("Appearance")]
        [Description("Controle de expessura de borda")]
        [NotifyParentProperty(true)]
        [Browsable(true)]
        public float BorderWidth
        {
            get { return _borderwidth; }

            set
            {
                // Setting either border property drops the UserControl's standard border so only
                // the hand-drawn rectangle remains.
                BorderStyle = BorderStyle.None;
                _borderwidth = value;
                // In OnPaint, a width of 0 or less means no border when released but a 1-pixel
                // border when pushed.
                Invalidate();
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof (Color), "System.Drawing.Color.Black")]
        [Description("Controle de Cor da borda de borda")]
        [NotifyParentProperty(true)]
        [Category("Appearance")]
        [Browsable(true)]
        public Color BorderColor
        {
            get { return _bordercolor; }

            set
            {
                BorderStyle = BorderStyle.None;
                _bordercolor = value;
                Invalidate();
            }
        }

        [Category("Appearance")]
        [Browsable(true)]
        [Description("Controle de Imagens")]
        [NotifyParentProperty(true)]
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        [TypeConverter(typeof (Nullable))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(typeof (Image), "none")]
        public Image Image
        {
            get
            {
                return _image;
            }

            set
            {
                // Null turns off image drawing in both layouts. Any non-null image is copied once
                // per paint by BackgroundImageColor to find its key colour.
                _image = value;
                Invalidate();
            }
        }

        [NotifyParentProperty(true)]
        [DefaultValue(typeof(ImageButton), "System.Landix.ImageButton.Left")]
        [Browsable(true)]
        [Description("Controle de Alinhamento de imagem")]
        [Category("Appearance")]
        public Align ImageAlign
        {
            get { return _imagealign; }

            set
            {
                // Read by ImageArea in the separate layout. In the unified layout it also decides
                // where the text goes whenever an image is present.
                _imagealign = value;
                Invalidate();
            }
        }

        #endregion Evento

        #region Evento

        public ImageButton()
        {
            // InitializeComponent sets AutoScaleDimensions to 96×96, which makes the image scale
            // factor in GetDimensaoDPIX and GetDimensaoDPIY equal 1 unless it is changed later.
            InitializeComponent();
        }

        /// <summary>
        ///     Controle geral
        /// Paint order is background, then border, then image and caption, so the border is never
        /// covered by the fill but the image and text can overlap the border. A pushed button uses
        /// SelBackColor, or the gradient with its colors swapped. An unpushed one uses the
        /// gradient, FocusColor (only while focused with FocusEnabled on) or BackColor.
        /// </summary>
        /// <param name="e"></param>
        protected override void OnPaint(PaintEventArgs e)
        {
            #region Desenho

            var g = e.Graphics;
            if (bPushed)
            {
                if (FillGradiente)
                {
                    DrawButton(g, bPushed);
                }
                else
                {
                    // Fills the whole control, including the strip the border is drawn over next.
                    g.FillRectangle(new SolidBrush(SelBackColor), 0, 0, Width, Height);
                }

                // BorderWidth
                if (BorderWidth > 0)
                {
                    // Width - 1 and Height - 1 keep a one-pixel outline on the last visible column
                    // and row. A wider pen is centred on that outline, so half of it falls outside
                    // the control and is clipped.
                    g.DrawRectangle(new Pen(BorderColor, BorderWidth), 0, 0, Width - 1, Height - 1);
                }
                else
                {
                    g.DrawRectangle(new Pen(BorderColor, 1), 0, 0, Width - 1, Height - 1);
                }
            }
            else
            {
                if (FillGradiente)
                {
                    // Passing false keeps the normal colour order. The pushed branch above passes
                    // true to reverse it.
                    DrawButton(g, bPushed);
                }
                else
                {
                    // Focus colour shows only when the control holds focus and FocusEnabled is on.
                    // Otherwise BackColor is used.
                    if (Focused&&_focusenabled)
                    {
                        g.FillRectangle(new SolidBrush(FocusColor), 0, 0, Width, Height);
                    }
                    else
                    {
                        g.FillRectangle(new SolidBrush(BackColor), 0, 0, Width, Height);                        
                    }
                }

                if (BorderWidth > 0)
                {
                    g.DrawRectangle(new Pen(BorderColor,BorderWidth), 0, 0, Width - 1, Height - 1);
                }
            }

            if (_unificar)
            {
                // The unified path does its own image and text drawing, including the pressed
                // offset, so the ImageArea and TextArea code below is skipped.
                DrawImageUnificado(g);
            }
            else
            {
                if (Image != null)
                {
                    // Imagem
                    var imgAttr = new ImageAttributes();
                    // The image's top-left pixel is treated as transparent, so its background
                    // colour drops out of the drawing.
                    // Every pixel of exactly that color is left undrawn, so an image whose corner
                    // shares a color with its subject loses those pixels too.
                    Color fundo = BackgroundImageColor();
                    imgAttr.SetColorKey(fundo, fundo);
                    // The whole source image is scaled into ImageArea's rectangle, whose size is
                    // the image size times the integer DPI factor.
                    g.DrawImage(Image, ImageArea(), 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, imgAttr);
                    imgAttr.Dispose();
                }

                if (Text.Length > 0)
                {
                    // Texto
                    var strformat = new StringFormat();
                    // TextArea sets the wrap flags and alignment on strformat through the ref
                    // parameter and returns the layout rectangle. Placement within the control
                    // comes only from that alignment.
                    RectangleF r = TextArea(g, ref strformat);
                    g.DrawString(Text, Font, new SolidBrush(ForeColor), r, strformat);
                    strformat.Dispose();
                }
            }
            // Called last, so Paint event handlers draw over the button's own drawing.
            base.OnPaint(e);

            #endregion desenho
        }

        /// <summary>
        /// Places image and text as one group, keeping a 2-pixel margin from the edges and a
        /// 3-pixel gap between the two. It builds two rectangles, each starting empty, and picks
        /// one of five branches from the effective alignment. It then draws the image and caption,
        /// both shifted by a pixel when pushed. An image or text area left at width 0 means
        /// "absent" to the later branches.
        /// </summary>
        private void DrawImageUnificado(Graphics _Graph)
        {
            //*********************************************************************
            // Texto
            //=====================================================================
            var strformat = new StringFormat();
            // NoWrap keeps the caption on one line unless WordRap clears it just below.
            strformat.FormatFlags = StringFormatFlags.NoWrap;
            
            if (_wordrap)
            {
                strformat.FormatFlags = 0;
            }

            //*********************************************************************
            // Define se o Texto está configurado para mesma coordenada de imagem
            //=====================================================================
            Align _textaligndraw = ImageAlign;
            // When there is no image, the text follows TextAlign. When there is an image, the text
            // takes ImageAlign and TextAlign is ignored.
            // With no image, the text alignment decides the layout branch, so text alone follows
            // TextAlign.
            if (Image == null)
            {
                _textaligndraw = TextAlign;
            }
            //*********************************************************************
            // Variaveis para Controle de Espaço
            //=====================================================================
            var _imagearea = new Rectangle(0, 0, 0, 0);
            // An area left at zero size (blank text, or no image) makes the later checks such as
            // _imagearea.Width > 0 skip the spacing for it.
            var _textarea = new Rectangle(0, 0, 0, 0);
            // _offsetborda is the gap in pixels from the edge, and _offsetimagem is the gap between
            // the image and the text.
            var _offsetborda = 2;
            var _offsetimagem = 3;

            //*********************************************************************
            // Esquerda
            //=====================================================================
            if (_textaligndraw == Align.Left)
            {
                //*********************************************************************
                // Imagem
                //=====================================================================
                if (Image != null)
                {
                    // Example with a 98×23 control, BorderWidth 1 and a 16×16 image at 96 DPI: X =
                    // 1 + 2 = 3, Y = (23 − 1 − 16) / 2 = 3.
                    _imagearea.X = (int) (BorderWidth + _offsetborda);
                    _imagearea.Y = (int) ((Height - BorderWidth - GetDimensaoDPIY(Image))/2);
                    _imagearea.Width = GetDimensaoDPIX(Image);
                    _imagearea.Height = GetDimensaoDPIY(Image);
                }

                //*********************************************************************
                // Texto
                //=====================================================================
                if (Text.Trim().Length>0)
                {
                    _textarea.X = _offsetborda;
                    if (_imagearea.Width > 0)
                    {
                        // Text starts after the image plus the 3-pixel gap. For the 16-pixel image
                        // at X 3 that is 22.
                        _textarea.X = (_imagearea.X + _imagearea.Width) + _offsetimagem;
                    }

                    _textarea.Y = _offsetborda;
                    _textarea.Width = Width - (_offsetborda*2);
                    if (_imagearea.Width > 0)
                    {
                        // The right margin here is twice the image gap, 6 pixels. For a 98-wide
                        // control with text at X 22 the width is 98 − 22 − 6 = 70.
                        _textarea.Width = Width - _textarea.X - (_offsetimagem*2);
                    }

                    _textarea.Height = Height - (_offsetborda*2);                    
                }
                
                // Text hugs the left of its area, vertically centred. WordRap turns this into
                // centred, top-aligned text.
                strformat.Alignment = StringAlignment.Near;
                strformat.LineAlignment = StringAlignment.Center;

                if (_wordrap)
                {
                    strformat.Alignment = StringAlignment.Center;
                    strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else if (_textaligndraw == Align.Right)
            {
                //*********************************************************************
                // Imagem
                //=====================================================================
                if (Image != null)
                {
                    _imagearea.Width = GetDimensaoDPIX(Image);
                    _imagearea.Height = GetDimensaoDPIY(Image);
                }

                //*********************************************************************
                // Texto
                //=====================================================================
                if (Text.Trim().Length > 0)
                {
                    _textarea.Width = Width - (_offsetborda*2);
                    if (_imagearea.Width > 0)
                    {
                        // Leaves room for the image, its gap and its edge margin on the right,
                        // then both text margins. For a 98-wide control and 16-pixel image: 98 −
                        // (16 + 3 + 2) − 4 = 73, so the text runs from 2 to 75.
                        _textarea.Width = Width - (_imagearea.Width + _offsetimagem + _offsetborda) - (_offsetborda*2);
                    }

                    _textarea.Height = Height - (_offsetborda*2);
                }
                // The image sits against the right edge inside border and margin. For the same
                // example, X = 98 − 16 − 1 − 2 = 79.
                _imagearea.X = (int) (Width - _imagearea.Width - BorderWidth - _offsetborda);
                _imagearea.Y = (int) ((Height - BorderWidth - _imagearea.Height)/2);

                _textarea.X = _offsetborda;
                _textarea.Y = _offsetborda;

                // Far alignment pushes the text right, so it ends just before the image.
                strformat.Alignment = StringAlignment.Far;
                strformat.LineAlignment = StringAlignment.Center;

                if (_wordrap)
                {
                    strformat.Alignment = StringAlignment.Center;
                    strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else if (_textaligndraw == Align.Button)
            {
                //*********************************************************************
                // Imagem
                //=====================================================================
                if (Image != null)
                {
                    _imagearea.Width = GetDimensaoDPIX(Image);
                    _imagearea.Height = GetDimensaoDPIY(Image);
                }

                //*********************************************************************
                // Texto
                //=====================================================================
                if (Text.Trim().Length > 0)
                {
                    _textarea.Height = Height - (_offsetborda*2);
                    if (_imagearea.Height>0)
                    {
                        // Text sits above the image. For a 60-high control and 32-high image:
                        // height = 60 − 35 − 4 = 21, covering rows 2 to 23.
                        _textarea.Height = Height - (_imagearea.Height + _offsetimagem) - (_offsetborda*2);
                    }

                    _textarea.Width = Width - (_offsetborda*2);
                }
                // The float result is truncated by the cast. For width 98, BorderWidth 1 and a
                // 16-wide image, (98 − 1 − 16) / 2 = 40.5 becomes 40.
                _imagearea.X = (int) ((Width - BorderWidth - _imagearea.Width)/2);
                // For the 60-high example: 60 − 32 − 1 − 2 = 25, just below the text area's bottom
                // row at 23.
                _imagearea.Y = (int) (Height - _imagearea.Height - BorderWidth - _offsetborda);

                _textarea.X = _offsetborda;
                _textarea.Y = _offsetborda;

                strformat.Alignment = StringAlignment.Center;
                // Far line alignment drops the text to the bottom of its area, next to the image
                // below it.
                strformat.LineAlignment = StringAlignment.Far;

                if (_wordrap)
                {
                    strformat.Alignment = StringAlignment.Center;
                    strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else if (_textaligndraw == Align.Top)
            {
                //*********************************************************************
                // Imagem
                //=====================================================================
                if (Image != null)
                {
                    _imagearea.Width = GetDimensaoDPIX(Image);
                    _imagearea.Height = GetDimensaoDPIY(Image);
                }

                //*********************************************************************
                // Texto
                //=====================================================================
                if (Text.Trim().Length > 0)
                {
                    _textarea.Height = Height - (_offsetborda * 2);
                    if (_imagearea.Height > 0)
                    {
                        _textarea.Height = Height - (_imagearea.Height + _offsetimagem) - (_offsetborda * 2);
                    }

                    _textarea.Width = Width - (_offsetborda * 2);
                }
                _imagearea.X = (int)((Width - BorderWidth - _imagearea.Width) / 2);
                // The image sits at the top inside border and margin.
                _imagearea.Y = (int)(BorderWidth + _offsetborda);

                _textarea.X = _offsetborda;
                _textarea.Y = _offsetborda;
                if (_imagearea.Height > 0)
                {
                    // Text starts below the image and its gap. For a 32-high image: 2 + 32 + 3 =
                    // 37, so a 60-high control gives the text rows 37 to 58.
                    _textarea.Y = (_offsetborda) + (_imagearea.Height+ _offsetimagem);
                }

                strformat.Alignment = StringAlignment.Center;
                strformat.LineAlignment = StringAlignment.Near;

                if (_wordrap)
                {
                    strformat.Alignment = StringAlignment.Center;
                    strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else
            {
                var _tamanhotexto = new SizeF(0,0);
                //*********************************************************************
                // Imagem
                //=====================================================================
                if (Image != null)
                {
                    _imagearea.Width = GetDimensaoDPIX(Image);
                    _imagearea.Height = GetDimensaoDPIY(Image);
                }

                //*********************************************************************
                // Texto
                //=====================================================================
                if (Text.Trim().Length > 0)
                {
                    // The caption's measured width is needed here so image and text can be centred
                    // together as one group.
                    _tamanhotexto = _Graph.MeasureString(Text, Font);
                    _textarea.Height = Height - (_offsetborda * 2);
                    
                }
                // Centres the combined width of image, gap and text. Example: width 98,
                // BorderWidth 1, image 16, text 40 → (98 − 1 − 59) / 2 = 19. With no text only the
                // image width counts.
                _imagearea.X = (int)((Width - BorderWidth - (_imagearea.Width+(_tamanhotexto.Width>0 ? _offsetimagem + _tamanhotexto.Width : 0))) / 2);
                if (_imagearea.X<_offsetborda)
                {
                    // When the group is wider than the control the start is clamped to the 2-pixel
                    // margin, so the text overflows to the right instead of the image going off
                    // the left.
                    _imagearea.X = _offsetborda;
                }
                _imagearea.Y = (int)((Height - BorderWidth - _imagearea.Height) / 2);

                _textarea.X = _offsetborda;
                _textarea.Width = Width - (_offsetborda * 2);

                if (_imagearea.Width>0)
                {
                    _textarea.X = _imagearea.X + _imagearea.Width + _offsetimagem;
                    // Text fills from just after the image to the right margin. In the 19-start
                    // example: X = 38, width = 98 − 38 − 2 = 58.
                    _textarea.Width = Width - _textarea.X - _offsetborda;
                }
                _textarea.Y = _offsetborda;

                strformat.Alignment = StringAlignment.Near;
                strformat.LineAlignment = StringAlignment.Center;

                if (_wordrap)
                {
                    strformat.Alignment = StringAlignment.Center;
                    strformat.LineAlignment = StringAlignment.Near;
                }
            }

            if (Image != null)
            {
                //*********************************************************************
                // Desenha imagem
                //---------------------------------------------------------------------
                if (bPushed)
                {
                    _imagearea.X += 1;
                    // Pressed offset applied after layout, so it moves the image without changing
                    // the spacing computed above.
                    _imagearea.Y += 1;
                }
                var imgAttr = new ImageAttributes();
                Color fundo = BackgroundImageColor();
                // Same key-colour rule as OnPaint: pixels matching the image's top-left pixel are
                // not drawn.
                imgAttr.SetColorKey(fundo, fundo);
                _Graph.DrawImage(Image, _imagearea, 0, 0, Image.Width, Image.Height, GraphicsUnit.Pixel, imgAttr);
                imgAttr.Dispose();
            }

            if (Text.Length > 0)
            {
                //*********************************************************************
                // DesenhaTexto
                //---------------------------------------------------------------------
                if (bPushed)
                {
                    _textarea.X += 1;
                    // Shifts text by the same pixel as the image, keeping their relative position.
                    _textarea.Y += 1;
                }                
                // The Rectangle converts implicitly to the RectangleF that DrawString takes.
                _Graph.DrawString(Text, Font, new SolidBrush(ForeColor), _textarea, strformat);
            }
            strformat.Dispose();
        }

        /// <summary>
        ///     Controle de clique
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Set before Invalidate so the repaint shows the pressed look.
            bPushed = true;
            // Taking focus on click is what lets the focus colour and Enter handling apply
            // afterwards.
            Focus();
            base.OnMouseDown(e);
            Invalidate();
        }

        /// <summary>
        ///     Controle de clique
        /// </summary>
        /// <param name="e"></param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Cleared for any button, wherever the pointer is released.
            bPushed = false;
            base.OnMouseUp(e);
            Invalidate();
        }

        /// <summary>
        ///     Controle de tamanho da area de desenho do objeto
        /// </summary>
        /// <param name="e"></param>
        //Eventos redesenhar o bitmap caso de redimensionamento
        protected override void OnResize(EventArgs e)
        {
            if (FillGradiente && ClientSize.Width > 0 && ClientSize.Height > 0)
            {
                // Assigning through the property disposes the old bitmap. With gradient off the
                // old one is kept until FillGradiente's setter clears it. With a zero size nothing
                // is rebuilt.
                DoubleBufferImage = new Bitmap(ClientSize.Width, ClientSize.Height);
            }
            base.OnResize(e);
            Invalidate();
        }

        protected override void OnGotFocus(EventArgs e)
        {
            // With FocusEnabled off, base.OnGotFocus is skipped, so the GotFocus event is not
            // raised and no repaint happens.
            if (_focusenabled)
            {
                base.OnGotFocus(e);
                Invalidate();
            }
        }

        protected override void OnLostFocus(EventArgs e)
        {
            if (_focusenabled)
            {
                // Releases a press begun with Enter if focus leaves before the key comes up.
                bPushed = false;
                base.OnLostFocus(e);
                Invalidate();
            }
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // Only Enter is handled, and only with FocusEnabled. Every other key press never
            // reaches base.OnKeyDown, so KeyDown handlers see nothing else.
            if (e.KeyCode == Keys.Enter&&_focusenabled)
            {
                bPushed = true;
                base.OnKeyDown(e);
                Invalidate();
            }
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Enter&&_focusenabled)
            {
                bPushed = false;
                base.OnKeyUp(e);
                Invalidate();
                // Releasing Enter raises Click, so a key held down with auto-repeat still yields
                // one click on the single key-up.
                OnClick(new EventArgs());
            }
        }

        #endregion Evento

        /// <summary>
        /// Copies the whole image just to read one pixel, then disposes the copy; Image must
        /// not be null.
        /// </summary>
        private Color BackgroundImageColor()
        {
            using (var image = new Bitmap(Image))
            {
                return image.GetPixel(0, 0);
            }
        }

        private Rectangle ImageArea()
        {
            int x = 0;
            int y = 0;

            if (ImageAlign == Align.Left)
            {
                // Same placement as the unified layout's Left branch, with the 2-pixel edge margin
                // written inline.
                x = Convert.ToInt32(BorderWidth + 2);
                y = Convert.ToInt32((Height - BorderWidth - GetDimensaoDPIY(Image))/2);
            }
            else if (ImageAlign == Align.Right)
            {
                x = Convert.ToInt32(Width - GetDimensaoDPIX(Image) - BorderWidth - 2);
                y = Convert.ToInt32((Height - BorderWidth - GetDimensaoDPIY(Image))/2);
            }
            else if (ImageAlign == Align.Top)
            {
                x = Convert.ToInt32((Width - BorderWidth - GetDimensaoDPIX(Image))/2);
                y = Convert.ToInt32(BorderWidth + 2);
            }
            else if (ImageAlign == Align.Button)
            {
                x = Convert.ToInt32((Width - BorderWidth - GetDimensaoDPIX(Image))/2);
                y = Convert.ToInt32(Height - GetDimensaoDPIY(Image) - BorderWidth - 2);
            }
            else
            {
                // Centre, also the fallback for any undefined alignment. Convert.ToInt32 rounds
                // halves to even: (98 − 1 − 16) / 2 = 40.5 gives 40, but 41.5 would give 42.
                x = Convert.ToInt32((Width - BorderWidth - GetDimensaoDPIX(Image))/2);
                y = Convert.ToInt32((Height - BorderWidth - GetDimensaoDPIY(Image))/2);
            }

            if (!bPushed)
            {
                return new Rectangle(x, y, GetDimensaoDPIX(Image), GetDimensaoDPIY(Image));
            }
            // Pressed state moves the image one pixel right and down, matching the text shift in
            // TextArea.
            return new Rectangle(x+1, y+1, GetDimensaoDPIX(Image), GetDimensaoDPIY(Image));
        }

        private int GetDimensaoDPIX(Image image)
        {
            // The scale factor is rounded to a whole number first: 96/96 = 1, 120/96 = 1.25 → 1,
            // 144/96 = 1.5 → 2, so 125% scaling leaves images at their pixel size.
            return image.Width*(Convert.ToInt32((AutoScaleDimensions.Width/96)));
        }

        private int GetDimensaoDPIY(Image image)
        {
            return image.Height*(Convert.ToInt32((AutoScaleDimensions.Height/96)));
        }

        private RectangleF TextArea(Graphics _Graph, ref StringFormat _strformat)
        {
            // Starts from NoWrap and, with WordRap, replaces it with NoClip rather than adding to
            // it. That re-enables wrapping and lets text run past the rectangle.
            _strformat.FormatFlags = StringFormatFlags.NoWrap;
            
            if (_wordrap)
            {
                _strformat.FormatFlags = StringFormatFlags.NoClip;
            }

            // The rectangle begins inside the border on the left and top. Its size is the full
            // control size, so it reaches past the right and bottom edges by BorderWidth.
            float _X = BorderWidth;
            float _Y = BorderWidth;

            if (TextAlign == Align.Left)
            {
                _strformat.Alignment = StringAlignment.Near;
                _strformat.LineAlignment = StringAlignment.Center;

                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else if (TextAlign == Align.Right)
            {
                _strformat.Alignment = StringAlignment.Far;
                _strformat.LineAlignment = StringAlignment.Center;
                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else if (TextAlign == Align.Top)
            {
                _strformat.Alignment = StringAlignment.Center;
                _strformat.LineAlignment = StringAlignment.Near;

                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else if (TextAlign == Align.Button)
            {
                _strformat.Alignment = StringAlignment.Center;
                _strformat.LineAlignment = StringAlignment.Far;
                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }
            else
            {
                _strformat.Alignment = StringAlignment.Center;
                _strformat.LineAlignment = StringAlignment.Center;
                if (_wordrap)
                {
                    _strformat.Alignment = StringAlignment.Center;
                    _strformat.LineAlignment = StringAlignment.Near;
                }
            }
            // Every alignment returns the same rectangle. Where the text lands depends only on the
            // alignment set above.
            if (!bPushed)
            {
                return new RectangleF(_X, _Y, Width, Height);
            }
            return new RectangleF(_X+1, _Y+1, Width, Height);
        }

        private void DrawButton(Graphics gr, bool pressed)
        {
            // Draws into the cached bitmap, creating it at client size on first use, then copies
            // the result onto the control's Graphics below.
            Graphics g = Graphics.FromImage(DoubleBufferImage);
            Rectangle r = ClientRectangle;

            // Any direction other than LeftToRight trims the band vertically instead.
            if (fillDirectionValue == Ldx_GradientFill.FillDirection.LeftToRight)
            {
                r.X = startOffsetValue;
                r.Width -= startOffsetValue + endOffsetValue;
            }
            else
            {
                r.Y = startOffsetValue;
                r.Height -= startOffsetValue + endOffsetValue;
            }

            // The area outside the offset band keeps whatever the cached bitmap last held.
            // Pressing swaps the start and end colours, so the gradient runs the other way while
            // held.
            Ldx_GradientFill.Fill(g, r, pressed ? endColorValue : startColorValue,
                                  pressed ? startColorValue : endColorValue, fillDirectionValue);

            // Only the bitmap's Graphics is disposed. The bitmap stays cached for the next paint
            // until FillGradiente or OnResize replaces it.
            gr.DrawImage(DoubleBufferImage, 0, 0);
            g.Dispose();
        }

        #endregion
    }
}
