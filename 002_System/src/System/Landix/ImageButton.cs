namespace System.Landix
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.Runtime.CompilerServices;
	using System.Windows.Forms;

	[Description("Controle de desenho de botão"), DesignTimeVisible(true), ToolboxBitmap(typeof(System.Landix.ImageButton))]
	public class ImageButton : UserControl
	{
		private bool bPushed;
		private Ldx_GradientFill.FillDirection fillDirectionValue;
		private bool _fillgradiente;
		private Color endColorValue = Color.DodgerBlue;
		private Color startColorValue = Color.SeaShell;
		private int startOffsetValue;
		private Bitmap bmDoubleBuffer;
		private int endOffsetValue;
		private System.Drawing.Image _image;
		private float _borderwidth = 1f;
		private Color _bordercolor = Color.Black;
		private ImageButton.Align _imagealign;
		private Color _selbackcolor = Color.LightGray;
		private string _text = "";
		private ImageButton.Align _textalign = ImageButton.Align.Center;
		private bool _unificar;
		private bool _wordrap;
		private bool _focusenabled;
		private Color _focuscolor = SystemColors.Highlight;
		private System.ComponentModel.IContainer components;
		public ImageButton()
		{
			this.InitializeComponent();
		}

		[Description("Identifica se o componente deve selecionar o componente quando tiver focus"), Category("Appearance"), Browsable(true)]
		public bool FocusEnabled
		{
			get
			{
				return _focusenabled;
			}
			set
			{
				this._focusenabled = value;
				this.Invalidate();
			}
		}

		[Browsable(true), Category("Appearance"), Description("Cor do componente quando tiver focus")]
		public Color FocusColor
		{
			get
			{
				return _focuscolor;
			}
			set
			{
				this._focuscolor = value;
				this.Invalidate();
			}
		}

		[Browsable(true), Description("Controle de Imagens"), Category("Appearance")]
		public bool WordRap
		{
			get
			{
				return this._wordrap;
			}
			set
			{
				this._wordrap = value;
				this.Invalidate();
			}
		}

		[Description("Controle de Imagens"), Category("Appearance"), Browsable(true)]
		public bool Unificar
		{
			get
			{
				return this._unificar;
			}
			set
			{
				this._unificar = value;
				this.Invalidate();
			}
		}

		private int EndOffset
		{
			get
			{
				return this.endOffsetValue;
			}
			set
			{
				this.endOffsetValue = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// The bitmap is created lazily at the current client size. The setter disposes the
		/// previous bitmap, so assigning is the only way it is replaced.
		/// </summary>
		private Bitmap DoubleBufferImage
		{
			get
			{
				if (this.bmDoubleBuffer == null)
				{
					this.bmDoubleBuffer = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
				}
				return this.bmDoubleBuffer;
			}
			set
			{
				if (this.bmDoubleBuffer != null)
				{
					this.bmDoubleBuffer.Dispose();
				}
				this.bmDoubleBuffer = value;
			}
		}

		[Browsable(true), Description("Controle de cor de final de preencimento"), NotifyParentProperty(true), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(typeof(Color), "System.Drawing.Color.DodgerBlue")]
		public Color FillEndColor
		{
			get
			{
				return this.endColorValue;
			}
			set
			{
				this.endColorValue = value;
				this.Invalidate();
			}
		}

		[Browsable(true), Description("Controle de cor de inicio de preencimento"), NotifyParentProperty(true), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(typeof(Color), "System.Drawing.Color.SeaShell")]
		public Color FillStartColor
		{
			get
			{
				return this.startColorValue;
			}
			set
			{
				this.startColorValue = value;
				this.Invalidate();
			}
		}

		private int StartOffset
		{
			get
			{
				return this.startOffsetValue;
			}
			set
			{
				this.startOffsetValue = value;
				this.Invalidate();
			}
		}

		[Browsable(true), Description("Controle de preencimento gradiente"), NotifyParentProperty(true), Category("Appearance"), DefaultValue(typeof(bool), "false")]
		public bool FillGradiente
		{
			get
			{
				return this._fillgradiente;
			}
			set
			{
				this._fillgradiente = value;
				this.Invalidate();
			}
		}

		[Browsable(true), Description("Controle de direção do preencimento gradiente"), NotifyParentProperty(true), Category("Appearance"), DefaultValue(typeof(Ldx_GradientFill.FillDirection), "System.Landix.Ldx_GradientFill.FillDirection.LeftToRight")]
		public Ldx_GradientFill.FillDirection FillDirection
		{
			get
			{
				return this.fillDirectionValue;
			}
			set
			{
				this.fillDirectionValue = value;
				this.Invalidate();
			}
		}

		[Browsable(true), Description("Controle de cor de fundo da seleção"), NotifyParentProperty(true), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(typeof(Color), "System.Drawing.Color.LightGray")]
		public Color SelBackColor
		{
			get
			{
				return this._selbackcolor;
			}
			set
			{
				// This does not invalidate, so a new color appears at the next repaint.
				this._selbackcolor = value;
			}
		}

		[Description("Controle de texto do botão"), NotifyParentProperty(true), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), Browsable(true), DefaultValue("")]
		public override string Text
		{
			get
			{
				return this._text;
			}
			set
			{
				this._text = value;
				this.Invalidate();
			}
		}

		[Browsable(true), Description("Controle de direção de texto"), NotifyParentProperty(true), Category("Appearance"), DefaultValue(typeof(ImageButton), "System.Landix.ImageButton.Center")]
		public ImageButton.Align TextAlign
		{
			get
			{
				return this._textalign;
			}
			set
			{
				this._textalign = value;
				this.Invalidate();
			}
		}

		[Description("Controle de expessura de borda"), NotifyParentProperty(true), Category("Appearance"), Browsable(true), DefaultValue(typeof(int), "1")]
		public float BorderWidth
		{
			get
			{
				return this._borderwidth;
			}
			set
			{
				// Setting either border property turns off the standard border so it does not draw
				// alongside the custom one.
				this.BorderStyle = BorderStyle.None;
				this._borderwidth = value;
				this.Invalidate();
			}
		}

		[Description("Controle de Cor da borda de borda"), Browsable(true), NotifyParentProperty(true), Category("Appearance"), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(typeof(Color), "System.Drawing.Color.Black")]
		public Color BorderColor
		{
			get
			{
				return this._bordercolor;
			}
			set
			{
				this.BorderStyle = BorderStyle.None;
				this._bordercolor = value;
				this.Invalidate();
			}
		}

		[Browsable(true), Category("Appearance"), Description("Controle de Imagens"), EditorBrowsable(EditorBrowsableState.Advanced), NotifyParentProperty(true), TypeConverter(typeof(System.Nullable)), DesignerSerializationVisibility(DesignerSerializationVisibility.Visible), DefaultValue(typeof(System.Drawing.Image), "none")]
		public System.Drawing.Image Image
		{
			get
			{
				return this._image;
			}
			set
			{
				this._image = value;
				this.Invalidate();
			}
		}

		[Description("Controle de Alinhamento de imagem"), Category("Appearance"), DefaultValue(typeof(ImageButton), "System.Landix.ImageButton.Left"), NotifyParentProperty(true), Browsable(true)]
		public ImageButton.Align ImageAlign
		{
			get
			{
				return this._imagealign;
			}
			set
			{
				this._imagealign = value;
				this.Invalidate();
			}
		}

		/// <summary>
		/// Paint order is background, then border, then image and caption, so the border is never
		/// covered by the fill but the image and text can overlap the border. A pushed button uses
		/// SelBackColor, or the gradient with its colors swapped. An unpushed one uses the
		/// gradient, FocusColor (only while focused with FocusEnabled on) or BackColor.
		/// </summary>
		protected override void OnPaint(PaintEventArgs e)
		{
			Graphics g = e.Graphics;
			if (this.bPushed)
			{
				if (this.FillGradiente)
				{
					this.DrawButton(g, this.bPushed);
				}
				else
				{
					g.FillRectangle(new SolidBrush(this.SelBackColor), 0, 0, this.Width, this.Height);
				}
				if (this.BorderWidth > 0f)
				{
					// DrawRectangle covers one pixel past its width and height, so Width - 1 and
					// Height - 1 keep the right and bottom edges inside the control.
					g.DrawRectangle(new Pen(this.BorderColor, this.BorderWidth), 0, 0, this.Width - 1, this.Height - 1);
				}
				else
				{
					g.DrawRectangle(new Pen(this.BorderColor, 1f), 0, 0, this.Width - 1, this.Height - 1);
				}
			}
			else
			{
				if (this.FillGradiente)
				{
					this.DrawButton(g, this.bPushed);
				}
				else if (this.Focused && this._focusenabled)
				{
					g.FillRectangle(new SolidBrush(this.FocusColor), 0, 0, this.Width, this.Height);
				}
				else
				{
					g.FillRectangle(new SolidBrush(this.BackColor), 0, 0, this.Width, this.Height);
				}

				if (this.BorderWidth > 0f)
				{
					g.DrawRectangle(new Pen(this.BorderColor, this.BorderWidth), 0, 0, this.Width - 1, this.Height - 1);
				}
			}
			// Unificar lays the image and caption out against each other. Otherwise ImageAlign and
			// TextAlign place them independently and they may overlap.
			if (this._unificar)
			{
				this.DrawImageUnificado(g);
			}
			else
			{
				if (this.Image != null)
				{
					ImageAttributes imageAttr = new ImageAttributes();
					// The image's top-left pixel is the transparent color key. Every pixel of
					// exactly that color is left undrawn, so an image whose corner shares a color
					// with its subject loses those pixels too.
					imageAttr.SetColorKey(this.BackgroundImageColor(), this.BackgroundImageColor());
					g.DrawImage(this.Image, this.ImageArea(), 0, 0, this.Image.Width, this.Image.Height, GraphicsUnit.Pixel, imageAttr);
				}
				if (this.Text.Length > 0)
				{
					StringFormat fmt = new StringFormat();
					RectangleF pos = this.TextArea(g, ref fmt);
					SolidBrush tBrush = new SolidBrush(base.ForeColor);
					g.DrawString(this.Text, this.Font, tBrush, pos, fmt);
				}
			}
			base.OnPaint(e);
		}

		/// <summary>
		/// Offset (2) is the inner margin and ImgOffset (3) the gap between image and text. Layout
		/// uses ImageAlign, but falls back to TextAlign when there is no image. Text rectangles are
		/// sized only when Text has non-whitespace characters; otherwise they stay 0x0.
		/// </summary>
		private void DrawImageUnificado(Graphics _Graph)
		{
			StringFormat strformat = new System.Drawing.StringFormat();
			strformat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
			if (_wordrap)
			{
				strformat.FormatFlags = 0;
			}
			ImageButton.Align ImageAlign = this._imagealign;
			if (this.Image == null)
			{
				ImageAlign = this._textalign;
			}
			Rectangle rctImage = new System.Drawing.Rectangle(0, 0, 0, 0);
			Rectangle rctText = new System.Drawing.Rectangle(0, 0, 0, 0);
			int Offset = 2;
			int ImgOffset = 3;
			//ImageAlign.Left
			if (ImageAlign == ImageButton.Align.Left)
			{
				if (this.Image != null)
				{
					rctImage.X = (int)(this.BorderWidth + Offset);
					// Example: Height 23, BorderWidth 1, a 16 px image at 96 dpi gives X = 3 and Y
					// = (23 - 1 - 16) / 2 = 3.
					rctImage.Y = (int)((this.Height - this.BorderWidth - this.GetDimensaoDPIY(this.Image)) / 2f);
					rctImage.Width = this.GetDimensaoDPIX(this.Image);
					rctImage.Height = this.GetDimensaoDPIY(this.Image);
				}
				if (this.Text.Trim().Length > 0)
				{
					rctText.X = Offset;
					if (rctImage.Width > 0)
					{
						rctText.X = rctImage.X + rctImage.Width + ImgOffset;
					}
					rctText.Y = Offset;
					rctText.Width = this.Width - Offset * 2;
					if (rctImage.Width > 0)
					{
						// Continuing the example with Width 98: text X = 3 + 16 + 3 = 22, width =
						// 98 - 22 - 6 = 70.
						rctText.Width = this.Width - rctText.X - ImgOffset * 2;
					}
					rctText.Height = this.Height - Offset * 2;
				}
				strformat.Alignment = StringAlignment.Near;
				strformat.LineAlignment = StringAlignment.Center;
				if (_wordrap)
				{
					strformat.Alignment = System.Drawing.StringAlignment.Center;
					strformat.LineAlignment = System.Drawing.StringAlignment.Near;
				}
			}
			else if (ImageAlign == ImageButton.Align.Right)
			{
				if (this.Image != null)
				{
					rctImage.Width = this.GetDimensaoDPIX(this.Image);
					rctImage.Height = this.GetDimensaoDPIY(this.Image);
				}
				if (this.Text.Trim().Length > 0)
				{
					rctText.Width = this.Width - Offset * 2;
					if (rctImage.Width > 0)
					{
						rctText.Width = this.Width - rctImage.Width - (ImgOffset + Offset) - Offset * 2;
					}
					rctText.Height = this.Height - Offset * 2;
				}
				// Right, bottom and top placements compute the size first and the position after,
				// because the position depends on the size. With no image the size is zero and the
				// image rectangle sits at the edge unused.
				rctImage.X = (int)(this.Width - rctImage.Width - this.BorderWidth - Offset);
				rctImage.Y = (int)((this.Height - this.BorderWidth - rctImage.Height) / 2f);
				rctText.X = Offset;
				rctText.Y = Offset;
				strformat.Alignment = StringAlignment.Far;
				strformat.LineAlignment = StringAlignment.Center;
				if (_wordrap)
				{
					strformat.Alignment = System.Drawing.StringAlignment.Center;
					strformat.LineAlignment = System.Drawing.StringAlignment.Near;
				}
			}
			else if (ImageAlign == ImageButton.Align.Button)
			{
				if (this.Image != null)
				{
					rctImage.Width = this.GetDimensaoDPIX(this.Image);
					rctImage.Height = this.GetDimensaoDPIY(this.Image);
				}
				if (this.Text.Trim().Length > 0)
				{
					rctText.Height = this.Height - Offset * 2;
					if (rctImage.Height > 0)
					{
						rctText.Height = this.Height - rctImage.Height - ImgOffset - Offset * 2;
					}
					rctText.Width = this.Width - Offset * 2;
				}
				rctImage.X = (int)((this.Width - this.BorderWidth - rctImage.Width) / 2f);
				rctImage.Y = (int)(this.Height - rctImage.Height - this.BorderWidth - 2f);
				rctText.X = Offset;
				rctText.Y = Offset;
				strformat.Alignment = StringAlignment.Center;
				strformat.LineAlignment = StringAlignment.Far;
				if (_wordrap)
				{
					strformat.Alignment = System.Drawing.StringAlignment.Center;
					strformat.LineAlignment = System.Drawing.StringAlignment.Near;
				}
			}
			else if (ImageAlign == ImageButton.Align.Top)
			{
				if (this.Image != null)
				{
					rctImage.Width = this.GetDimensaoDPIX(this.Image);
					rctImage.Height = this.GetDimensaoDPIY(this.Image);
				}
				if (this.Text.Trim().Length > 0)
				{
					rctText.Height = this.Height - Offset * 2;
					if (rctImage.Height > 0)
					{
						rctText.Height = this.Height - rctImage.Height - ImgOffset - Offset * 2;
					}
					rctText.Width = this.Width - Offset * 2;
				}
				rctImage.X = (int)((this.Width - this.BorderWidth - rctImage.Width) / 2f);
				rctImage.Y = (int)(this.BorderWidth + Offset);
				rctText.X = Offset;
				rctText.Y = Offset;
				if (rctImage.Height > 0)
				{
					rctText.Y = Offset + rctImage.Height + ImgOffset;
				}
				strformat.Alignment = StringAlignment.Center;
				strformat.LineAlignment = StringAlignment.Near;
				if (_wordrap)
				{
					strformat.Alignment = System.Drawing.StringAlignment.Center;
					strformat.LineAlignment = System.Drawing.StringAlignment.Near;
				}
			}
			else
			{
				// Center treats image, gap and measured text as one group and centers it
				// horizontally. Example: Width 98, BorderWidth 1, image 16, text 40 wide gives X =
				// (98 - 1 - (16 + 3 + 40)) / 2 = 19.
				SizeF SizeText = new Size(0, 0);
				if (this.Image != null)
				{
					rctImage.Width = this.GetDimensaoDPIX(this.Image);
					rctImage.Height = this.GetDimensaoDPIY(this.Image);
				}
				if (this.Text.Trim().Length > 0)
				{
					SizeText = _Graph.MeasureString(this.Text, base.Font);
					rctText.Height = this.Height - Offset * 2;
				}
				rctImage.X = (int)((this.Width - this.BorderWidth - (rctImage.Width + ((SizeText.Width > 0) ? ImgOffset + SizeText.Width : 0))) / 2f);
				// When the group is wider than the control, the image is pinned to the left margin
				// instead of going negative.
				if (rctImage.X < Offset)
				{
					rctImage.X = Offset;
				}
				rctImage.Y = (int)((this.Height - this.BorderWidth - rctImage.Height) / 2f);
				rctText.X = Offset;
				rctText.Width = this.Width - Offset * 2;
				if (rctImage.Width > 0)
				{
					rctText.X = rctImage.X + rctImage.Width + ImgOffset;
					rctText.Width = this.Width - rctText.X - Offset;
				}
				rctText.Y = Offset;
				strformat.Alignment = StringAlignment.Near;
				strformat.LineAlignment = StringAlignment.Center;
				if (_wordrap)
				{
					strformat.Alignment = System.Drawing.StringAlignment.Center;
					strformat.LineAlignment = System.Drawing.StringAlignment.Near;
				}
			}
			// Pushed state shifts the image and text by one pixel down and right to give a pressed
			// look. The layout above is computed unshifted.
			if (this.Image != null)
			{
				if (this.bPushed)
				{
					rctImage.X += 1;
					rctImage.Y += 1;
				}
				ImageAttributes imageAttr = new ImageAttributes();
				imageAttr.SetColorKey(this.BackgroundImageColor(), this.BackgroundImageColor());
				_Graph.DrawImage(this.Image, rctImage, 0, 0, this.Image.Width, this.Image.Height, GraphicsUnit.Pixel, imageAttr);
			}
			if (this.Text.Length > 0)
			{
				if (this.bPushed)
				{
					rctText.X += 1;
					rctText.Y += 1;
				}
				RectangleF RctTxt = new RectangleF(rctText.X, rctText.Y, rctText.Width, rctText.Height);
				SolidBrush brush = new SolidBrush(this.ForeColor);
				_Graph.DrawString(this.Text, this.Font, brush, RctTxt, strformat);
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			this.bPushed = true;
			// Taking focus on click is what lets Enter, the focus fill and the focus handlers
			// apply afterwards.
			this.Focus();
			base.OnMouseDown(e);
			this.Invalidate();
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			this.bPushed = false;
			base.OnMouseUp(e);
			this.Invalidate();
		}

		protected override void OnResize(EventArgs e)
		{
			if (this.FillGradiente)
			{
				// The buffer is resized only while FillGradiente is on. Otherwise the bitmap
				// created earlier keeps its old size.
				this.DoubleBufferImage = new Bitmap(this.ClientSize.Width, this.ClientSize.Height);
			}
			base.OnResize(e);
			this.Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			// GotFocus and LostFocus reach the base (and their event handlers) only when
			// FocusEnabled is on. LostFocus also releases the pushed look then.
			if (this._focusenabled)
			{
				base.OnGotFocus(e);
				this.Invalidate();
			}
		}

		protected override void OnLostFocus(EventArgs e)
		{
			if (this._focusenabled)
			{
				this.bPushed = false;
				base.OnLostFocus(e);
				this.Invalidate();
			}
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			// Only Enter with FocusEnabled is handled. Every other key is swallowed without
			// reaching base KeyDown handlers, and the same holds for KeyUp.
			if ((e.KeyCode == System.Windows.Forms.Keys.Return) && this._focusenabled)
			{
				this.bPushed = true;
				base.OnKeyDown(e);
				this.Invalidate();
			}
		}

		protected override void OnKeyUp(KeyEventArgs e)
		{
			if ((e.KeyCode == System.Windows.Forms.Keys.Return) && this._focusenabled)
			{
				this.bPushed = false;
				base.OnKeyUp(e);
				this.Invalidate();
				// Click is raised on key release, after the button has been drawn unpushed,
				// mirroring a mouse click.
				this.OnClick(new System.EventArgs());
			}
		}

		private Color BackgroundImageColor()
		{
			// The pixel is read from a new Bitmap copy of Image, so this works for any Image type,
			// not only Bitmap. It is called twice per draw.
			Bitmap bmp = new Bitmap(this.Image);
			Color c = bmp.GetPixel(0, 0);
			return c;
		}
		/// <summary>
		/// Positions here use Convert.ToInt32, which rounds, while DrawImageUnificado casts with
		/// (int), which truncates. The same alignment can therefore land one pixel apart between
		/// the two modes.
		/// </summary>
		private Rectangle ImageArea()
		{
			int x = 0;
			int y = 0;

			//ImageAlign.Left
			if (ImageAlign == ImageButton.Align.Left)
			{
				x = Convert.ToInt32(this.BorderWidth + 2);
				y = Convert.ToInt32((this.Height - this.BorderWidth - this.GetDimensaoDPIY(this.Image)) / 2f);
			}
			//ImageAlign.Right
			else if (this.ImageAlign == ImageButton.Align.Right)
			{
				x = Convert.ToInt32(this.Width - this.GetDimensaoDPIX(this.Image) - this.BorderWidth - 2);
				y = Convert.ToInt32((this.Height - this.BorderWidth - this.GetDimensaoDPIY(this.Image)) / 2f);
			}
			//ImageAlign.Top
			else if (this.ImageAlign == ImageButton.Align.Top)
			{
				x = Convert.ToInt32((this.Width - this.BorderWidth - this.GetDimensaoDPIX(this.Image)) / 2f);
				y = Convert.ToInt32(this.BorderWidth + 2);
			}
			else if (this.ImageAlign == ImageButton.Align.Button)
			{
				x = Convert.ToInt32((this.Width - this.BorderWidth - this.GetDimensaoDPIX(this.Image)) / 2f);
				y = Convert.ToInt32((this.Height - this.GetDimensaoDPIY(this.Image)) - this.BorderWidth - 2);
			}
			else
			{
				x = Convert.ToInt32((this.Width - this.BorderWidth - this.GetDimensaoDPIX(this.Image)) / 2f);
				y = Convert.ToInt32((this.Height - this.BorderWidth - this.GetDimensaoDPIY(this.Image)) / 2f);
			}

			if (this.bPushed == false)
			{
				return new Rectangle(x, y, this.GetDimensaoDPIX(this.Image), this.GetDimensaoDPIY(this.Image));
			}
			else
			{
				return new Rectangle(x + 1, y + 1, this.GetDimensaoDPIX(this.Image), this.GetDimensaoDPIY(this.Image));
			}
		}
		private int GetDimensaoDPIX(System.Drawing.Image image)
		{
			// The scale ratio is rounded to a whole number before multiplying. At 96 the factor is
			// 1, at 144 it is 2 (1.5 rounds to 2), and at 120 it is 1 (1.25 rounds to 1).
			return image.Width * Convert.ToInt32(AutoScaleDimensions.Width / 96f);
		}
		private int GetDimensaoDPIY(System.Drawing.Image image)
		{
			return image.Height * Convert.ToInt32(AutoScaleDimensions.Height / 96f);
		}
		/// <summary>
		/// The rectangle starts at BorderWidth but keeps the full Width and Height, so right and
		/// bottom alignments reach past the border by BorderWidth. WordRap swaps NoWrap for NoClip,
		/// which lets text wrap and draw outside the rectangle.
		/// </summary>
		private RectangleF TextArea(Graphics _Graph, ref StringFormat _strformat)
		{
			_strformat.FormatFlags = System.Drawing.StringFormatFlags.NoWrap;
			if (_wordrap)
			{
				_strformat.FormatFlags = System.Drawing.StringFormatFlags.NoClip;
			}
			float x = BorderWidth;
			float y = BorderWidth;
			//TextAlign.Left
			if (TextAlign == ImageButton.Align.Left)
			{
				_strformat.Alignment = StringAlignment.Near;
				_strformat.LineAlignment = StringAlignment.Center;
				if (_wordrap)
				{
					_strformat.Alignment = System.Drawing.StringAlignment.Center;
					_strformat.LineAlignment = System.Drawing.StringAlignment.Near;
				}
			}
			else if (TextAlign == ImageButton.Align.Right)
			{
				_strformat.Alignment = StringAlignment.Far;
				_strformat.LineAlignment = StringAlignment.Center;
				if (_wordrap)
				{
					_strformat.Alignment = System.Drawing.StringAlignment.Center;
					_strformat.LineAlignment = System.Drawing.StringAlignment.Near;
				}
			}
			//TextAlign.Top
			else if (TextAlign == ImageButton.Align.Top)
			{
				_strformat.Alignment = StringAlignment.Center;
				_strformat.LineAlignment = StringAlignment.Near;
				if (_wordrap)
				{
					_strformat.Alignment = System.Drawing.StringAlignment.Center;
					_strformat.LineAlignment = System.Drawing.StringAlignment.Near;
				}
			}
			else if (TextAlign == ImageButton.Align.Button)
			{
				_strformat.Alignment = StringAlignment.Center;
				_strformat.LineAlignment = StringAlignment.Far;
				if (_wordrap)
				{
					_strformat.Alignment = System.Drawing.StringAlignment.Center;
					_strformat.LineAlignment = System.Drawing.StringAlignment.Near;
				}
			}
			else
			{
				_strformat.Alignment = StringAlignment.Center;
				_strformat.LineAlignment = StringAlignment.Center;
				if (_wordrap)
				{
					_strformat.Alignment = System.Drawing.StringAlignment.Center;
					_strformat.LineAlignment = System.Drawing.StringAlignment.Near;
				}
			}

			if (this.bPushed == false)
			{
				return new RectangleF(x, y, this.Width, this.Height);
			}
			else
			{
				return new RectangleF(x + 1, y + 1, this.Width, this.Height);
			}
		}

		/// <summary>
		/// The gradient is drawn into the cached DoubleBufferImage and then copied to the screen at
		/// 0,0. Pressing swaps start and end colors. The offsets narrow the fill along the fill
		/// axis only. Example: width 98, start 4, end 6 fills x 4 to 92, width 88.
		/// </summary>
		private void DrawButton(Graphics gr, bool pressed)
		{
			Graphics g = Graphics.FromImage(this.DoubleBufferImage);
			Rectangle rect = this.ClientRectangle;
			if (this.fillDirectionValue == Ldx_GradientFill.FillDirection.LeftToRight)
			{
				rect.X = this.startOffsetValue;
				rect.Width = (rect.Width - this.startOffsetValue) - this.endOffsetValue;
			}
			else
			{
				rect.Y = this.startOffsetValue;
				rect.Height = (rect.Height - this.startOffsetValue) - this.endOffsetValue;
			}
			// The area outside the offset band keeps whatever the cached bitmap last held.
			Ldx_GradientFill.Fill(g, rect, (pressed == true) ? this.endColorValue : this.startColorValue, (pressed == true) ? this.startColorValue : this.endColorValue, this.fillDirectionValue);
			gr.DrawImage(this.DoubleBufferImage, 0, 0);
			g.Dispose();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (this.components != null))
			{
				this.components.Dispose();
			}


			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			base.AutoScaleDimensions = new SizeF(96f, 96f);
			base.AutoScaleMode = AutoScaleMode.Dpi;
			base.Name = "ImageButton";
			base.Size = new System.Drawing.Size(98, 23);
			this.ResumeLayout(false);
		}

		public enum Align
		{
			Left,
			Right,
			Top,
			/// <summary>
			/// Button places the image or text at the bottom edge.
			/// </summary>
			Button,
			Center
		}
	}
}
