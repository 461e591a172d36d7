/*
 * Holds the title settings of a Chart and paints the title as a coloured strip across the top of
 * the chart's drawing area. Each property setter stores its value and then asks the owning chart
 * to update, so a change made in the designer or at run time repaints the chart whenever a parent
 * is set. The chart calls draw with its Graphics and a rectangle passed by reference. draw paints
 * the strip and moves that rectangle down by the strip's height, so whatever the chart draws next
 * starts below the title.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace System.Landix
{
	/// <summary>
	/// The expandable converter lets a property grid open this object into its own sub-properties
	/// when it is exposed as a property of the chart.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
    public class ChartTitles
    { 
        #region Propriedades

        #region Parent 
        /// <summary>
        /// Owning chart, or null for a title created with the parameterless constructor; while it
        /// is null, setters store values without requesting a repaint.
        /// </summary>
        private Chart _parent;
        /// <summary>
        /// Hidden from serialization and from the property grid, so the designer neither writes nor
        /// shows the link back to the chart.
        /// </summary>
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Hidden ),
          Browsable( false ) ]
        public Chart Parent
        {
            get { return this._parent; }
            set { this._parent = value; }
        } 
        #endregion

        #region Visible 
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
          Browsable( true ) ]
        public bool Visible {
            get { return this._visible; }
            // Every setter follows the same pattern: store the value, then ask the parent chart to
            // redraw.
            set { this._visible = value; this.Update(); }
        }
        #endregion

        #region Text 
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
          Browsable( true ) ]
        public string Text {
            get { return this._text; }
            set { this._text = value; this.Update(); }
        }
        #endregion

        #region Font 
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
          Browsable( true ) ]
        public Font Font {
            get { return this._font; }
            set { this._font = value; this.Update(); }
        }
        #endregion

        #region Align 
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
          Browsable( true ) ]
        public AlignTitle Align {
            get { return this._align; }
            set { this._align = value; this.Update(); }
        }
        #endregion

        #region ForeColor 
        [ DesignerSerializationVisibility( DesignerSerializationVisibility.Visible ),
          Browsable( true ) ]
        public Color ForeColor 
        {
            get { return this._forecolor; }
            set { this._forecolor = value; this.Update(); }
        }
        #endregion

        #region BackColor 
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible),
          Browsable( true ) ]
        public Color BackColor {
            get { return this._backcolor; }
            set { this._backcolor = value; this.Update(); }
        }
        #endregion

        #endregion

        #region Atributos Privados

        /// <summary>
        /// Defaults shown by a new title: centred, visible, bold 10-point Tahoma, system
        /// window-text colour on the system info background.
        /// </summary>
        private AlignTitle _align = AlignTitle.alCenter;
        private bool _visible = true;
        private string _text = "Chart Landix";
        private System.Drawing.Font _font = new Font("Tahoma", 10, System.Drawing.FontStyle.Bold);
        private Color _forecolor = SystemColors.WindowText;
        private Color _backcolor = SystemColors.Info;

        #endregion

        #region Construtor
        public ChartTitles()
        {
            this.Parent = null;
        }
        public ChartTitles(Chart parent)
        {
            this.Parent = parent;
        }
        #endregion

        #region Metodos Privados

        #region Update 
        /// <summary>
        /// Forwards the repaint request to the parent chart, and does nothing while no parent is
        /// attached.
        /// </summary>
        private void Update()
        {
            if (this.Parent != null)
                this.Parent.Update();
        }

        #endregion

        #endregion

        #region Metodos Públicos

        #region draw 
        /// <summary>
        /// Requires Parent and Parent.Parent to be set, because the strip's width is taken from
        /// Parent.Parent. Nothing is drawn, and Rec is left unchanged, when the title is hidden or
        /// its text is blank or only whitespace.
        /// </summary>
        public void draw(Graphics Graphic, ref Rectangle Rec)
        {
            if (this.Visible && this.Text.Trim().Length > 0)
            {
                SizeF size = Graphic.MeasureString(this.Text, this.Font);
                // The strip height is the measured text height plus 10 pixels of padding. For
                // example, a text height of 16 gives a 26-pixel strip.
                Rectangle _recttitle = new Rectangle(0,0,this.Parent.Parent.Width,(int)(size.Height + 10));
                // Shrinks the caller's area from the top by the strip height: with a 26-pixel
                // strip, Y goes from 0 to 26 and Height goes from 300 to 274.
                Rec.Y += _recttitle.Height;
                Rec.Height -= _recttitle.Height;
                using (SolidBrush fundo = new SolidBrush(this.BackColor))
                    Graphic.FillRectangle(fundo, _recttitle);
                // NoClip lets text that is taller or wider than the strip still be drawn in full.
                StringFormat _myStringFormat = new StringFormat(StringFormatFlags.NoClip);
                _myStringFormat.Alignment = System.Drawing.StringAlignment.Center;
                _myStringFormat.LineAlignment = System.Drawing.StringAlignment.Center;
                // Alignment acts on both axes at once: alLeft puts the text at the top-left of the
                // strip, alRight at the bottom-right, and any other value centres it both ways.
                if (this.Align == AlignTitle.alLeft)
                {
                    _myStringFormat.Alignment = System.Drawing.StringAlignment.Near;
                    _myStringFormat.LineAlignment = System.Drawing.StringAlignment.Near;
                }
                else if (this.Align == AlignTitle.alRight)
                {
                    _myStringFormat.Alignment = System.Drawing.StringAlignment.Far;
                    _myStringFormat.LineAlignment = System.Drawing.StringAlignment.Far;
                }

                using (SolidBrush texto = new SolidBrush(this.ForeColor))
                    Graphic.DrawString(this.Text, Font, texto, _recttitle, _myStringFormat);
                _myStringFormat.Dispose();
            }
        }
        #endregion

        #endregion
	}
}
