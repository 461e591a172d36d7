/*
 * Builds and draws a chart legend from its parent chart's series. draw is the entry point. When
 * Visible, it has LoadItensLegenda rebuild the LegendValue list, CalcMaxWidthText measure one
 * cell, and MatrizLegend lay the cells out as rows and columns by Align. It then fills the legend
 * box, shrinks the caller's rectangle to make room, and paints a swatch and text per entry. Every
 * property setter calls Update, which forwards to the parent chart. The entry list is rebuilt on
 * each draw and read by Count, CalcMaxWidthText, MatrizLegend and draw, so those must run after
 * LoadItensLegenda.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;


namespace System.Landix
{
    [TypeConverter( typeof( System.ComponentModel.ExpandableObjectConverter))]
    public class ChartLegend
	{
        /// <summary>
        /// Leaves Parent null, which makes Update do nothing. Parent must be set before draw runs,
        /// because LoadItensLegenda and MatrizLegend read through it.
        /// </summary>
        public ChartLegend()
        {
            this.Parent = null;
            _lchartvalue = new ArrayList();

        }

        /// <summary>
        /// The parent chart receives the Update calls from every setter. It also supplies the
        /// series, the chart type and the width that the legend is built from.
        /// </summary>
        public ChartLegend( Chart parent )
        {
            this.Parent = parent;
            _lchartvalue = new ArrayList();
        }

        #region Itens da Legenda

        /// <summary>
        /// One legend entry: the swatch color, the accumulated value, the label, and Format. Format
        /// holds the full text that is measured and drawn; LoadItensLegenda builds it from the
        /// value and the label.
        /// </summary>
        private class LegendValue
        {
            private float _value;
            private string _label;
            private System.Drawing.Color _color;
            private string _format;

            public string Format
            {
                get
                { 
                    return _format;
                }
                set
                {
                    _format = value;
                }
            }

            public float Value
            {
                get
                { 
                    return _value;
                }
                set
                {
                    _value = value;
                }
            }

            public string Label
            {
                get
                {
                    return _label;
                }

                set
                {
                    _label = value;
                }
            }

            public Color Color
            {
                get
                {
                    return _color;
                }

                set
                {
                    _color = value;
                }
            }


            public LegendValue( float value, Color color, string label, string format )
            {
                this.Value       = value;
                this.Color       = color;
                this.Label       = label;
                this.Format      = format;
            }

            /// <summary>
            /// An empty entry has value 0, Color.Empty and empty label and text. LoadItensLegenda
            /// overwrites every field except Format, then sets Format as well.
            /// </summary>
            public LegendValue()
            {
                this.Value      = 0;
                this.Color      = Color.Empty;
                this.Label      = "";
                this.Format     = "";
            }

            bool disposed = false;			
            private void Dispose(bool disposing)
            {
                if(!this.disposed)
                {
                }										
                this.disposed=true;
            }
 
            public void Dispose()
            {
                Dispose(true);
                System.GC.SuppressFinalize(this);
            }

        }

        #endregion

        #region Attributes & Properties

        /// <summary>
        /// Width in pixels of the color swatch drawn before each entry's text. CalcMaxWidthText
        /// adds it to every measured text width.
        /// </summary>
        private const int widthleg = 10;
        /// <summary>
        /// Margins in pixels around each cell. Left and right widen the cell and top and bottom add
        /// to its height. The swatch is inset by the left and top margins.
        /// </summary>
        private const int margleft = 2;
        private const int margtop  = 2;
        private const int margbutton = 2;
        private const int margrigth  = 2;

        #region Style

        private Style _style = Style.Serie_Value;

        [Browsable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Style Style
        {
            get
            {
                return _style;
            }
            set
            {
                _style = value;
                // Each setter forwards to the parent chart through Update so the change gets
                // repainted. The entries themselves are rebuilt only on the next draw.
                this.Update();
            }
        }
        #endregion

        #region CasasDecimal

        /// <summary>
        /// Number of digits appended to the format string, so 2 gives "c2" or "n2". With "n2" in
        /// en-US, 1234.5 prints as 1,234.50.
        /// </summary>
        private int _casasdecimal = 2;

        [Browsable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public int CasasDecimal
        {
            get
            {
                return _casasdecimal;
            }
            set
            {
                _casasdecimal = value;
                this.Update();
            }
        }

        #endregion

        #region ValueFormat

        /// <summary>
        /// Currency and Number print the value itself. Any other value prints that value as a
        /// percentage of the chart total.
        /// </summary>
        private ValueFormat _valueformat;

        [Browsable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ValueFormat ValueFormat
        {
            get
            {
                return _valueformat;
            }
            set
            {
                _valueformat = value;
                this.Update();
            }
        }
        #endregion

        #region visible
        private bool    _visible = true;

        [Browsable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public bool Visible
        {

            get
            {
                return _visible;
            }
            set
            {
                _visible = value;
                this.Update();
            }

        }

        #endregion

        #region Align

        /// <summary>
        /// Top and bottom spread entries over as many columns as fit the width. Left and right
        /// stack them in a single column.
        /// </summary>
        private AlignLegenda _align;

        [Browsable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public AlignLegenda Align
        {
            get
            {
                return this._align;
            }
            set
            {
                _align = value;
                this.Update();
            }
        }
        #endregion

        #region BackColor

        private Color _backcolor = System.Drawing.SystemColors.Info;

        [Browsable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color BackColor
        {
            get
            {
                return _backcolor;
            }
            set
            {
                _backcolor = value;
                this.Update();
            }
        }
        #endregion

        #region ForeColor

        private Color _forecolor = System.Drawing.SystemColors.WindowText;

        [Browsable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Color ForeColor
        {
            get
            {
                return _forecolor;
            }
            set
            {
                _forecolor = value;
                this.Update();
            }
        }

      #endregion

        #region Font
        private Font _font = new Font( "Tahoma", 8.0f, FontStyle.Regular);

        [Browsable(true),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public Font Font
        {
            get
            {
                return _font;
            }
            set
            {
                _font = value;
                this.Update();
            }
        }

        #endregion

        #region Parent

        private Chart _parent;

        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Chart Parent
        {
            get
            {
                return _parent;
            }
            set
            {
                _parent = value;
            }
        }

        #endregion

        #region LValues

        /// <summary>
        /// Rebuilt on each draw. Entries appear in the order their labels (Serie_Value) or their
        /// series were first met.
        /// </summary>
        protected ArrayList _lchartvalue;

        [Browsable(false),
         DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private int Count
        {
            get
            {
                return _lchartvalue.Count;
            }
        }

        #endregion

        #endregion

        public void Update()
        {
            if( Parent != null )
            {
                this.Parent.Update();
            }
        }

        /// <summary>
        /// Scans in order for the first entry whose label equals the given one exactly, with case
        /// and spaces counting. Returns its index, or -1 if there is none.
        /// </summary>
        protected int ExisteItemLegenda( string _Label )
        {
            int _iposicao = 0;

            foreach( LegendValue l in _lchartvalue )
            {
                if( l.Label == _Label )
                {
                    return _iposicao;
                }
                _iposicao += 1;
            }
            return -1;

        }


        /// <summary>
        /// Clears and refills the entry list from Parent.Series. With no series collection or no
        /// series in it, the list stays empty and draw paints no entries.
        /// </summary>
        protected virtual void LoadItensLegenda()
        { 
            _lchartvalue.Clear();

            if( this.Parent.Series == null )
            {
                return;
            }

            if( this.Parent.Series.Items.Count <= 0 )
            {
                   return;
            }

            if( this.Style ==  Style.Serie_Value )
            {
                    float _ftotal = 0;
                    int   _ispos = 0;

                    // A pie chart shows only the first series, so both the total and the loop
                    // cover just that series. Other chart types total and walk every series.
                    if( this.Parent.ChartType == ChartTypes.Pie )
                    {
                        _ftotal = this.Parent.Series.Items[0].TotalValue();
                        _ispos = 1;
                    }else
                    { 
                        _ftotal = this.Parent.Series.TotalValue();
                        _ispos = this.Parent.Series.Items.Count;
                    }

                    for( int y=0; y < _ispos; y++)
                    {
                        // Serie_Value makes one entry per distinct label, collected across all the
                        // series in range.
                        foreach( ChartValue _chartvalue in this.Parent.Series.Items[y].Items )
                        {
                            int pos = ExisteItemLegenda( _chartvalue.Label);
                            // A repeated nonblank label adds its value to the existing entry,
                            // keeps that entry's first color, and reformats the text from the new
                            // sum. A blank label fails the trim check, so each one becomes an
                            // entry of its own.
                            if( pos >= 0  && _chartvalue.Label.Trim().Length > 0)
                            { 
                                LegendValue lv = (LegendValue) _lchartvalue[pos];
                                lv.Value += _chartvalue.Value;
                                string _format = "";
                                switch( this.ValueFormat )
                                {
                                    case ValueFormat.Currency:
                                        _format = lv.Value.ToString("c" + this.CasasDecimal.ToString() ) + " " + lv.Label;
                                        break;
                                    case ValueFormat.Number:
                                        _format = lv.Value.ToString("n" + this.CasasDecimal.ToString() ) + " " + lv.Label;
                                        break;
                                    default:
                                        // Example: label A has 30 in one series and 10 in another,
                                        // with a total of 120. The entry ends at 40 / 120 * 100 =
                                        // 33.33, shown as "33.33% A" with CasasDecimal 2. A total
                                        // of zero or less shows 0%.
                                        float _fporc = 0;
                                        if( _ftotal > 0 )
                                        {
                                            _fporc = lv.Value / _ftotal * 100;
                                        }
                                        _format = _fporc.ToString("n" + this.CasasDecimal.ToString() ) + "% " + lv.Label;
                                        break;
                                }
                                lv.Format = _format;
                                _lchartvalue[pos] = lv;
                            }else
                            { 
                                // First time this label is seen: the entry takes this value's
                                // label and color, and its text is formatted the same way as in
                                // the merge branch.
                                LegendValue _li = new LegendValue();
                                _li.Value = _chartvalue.Value;
                                _li.Label = _chartvalue.Label;
                                _li.Color = _chartvalue.Color;
                                string _format = "";
                                switch( this.ValueFormat )
                                {
                                    case ValueFormat.Currency:
                                        _format =  _li.Value.ToString("c" + this.CasasDecimal.ToString() ) + " " + _li.Label;
                                        break;
                                    case ValueFormat.Number:
                                        _format = _li.Value.ToString("n" + this.CasasDecimal.ToString() ) + " " + _li.Label;
                                        break;
                                    default:
                                        float _fporc = 0;
                                        if( _ftotal > 0 )
                                        {
                                            _fporc = _li.Value / _ftotal * 100;
                                        }
                                        _format = _fporc.ToString("n" + this.CasasDecimal.ToString() ) + "% " + _li.Label;

                                        break;
                                }
                                _li.Format = _format;
                                _lchartvalue.Add( _li );
                            }

                        }
                    }
            }else
            { 
                        // por serie
                    float _ftotal = 0;
                    int   _ispos = 0;

                    if( this.Parent.ChartType == ChartTypes.Pie )
                    {
                        _ftotal = this.Parent.Series.Items[0].TotalValue();
                        _ispos = 1;
                    }else
                    { 
                        _ftotal = this.Parent.Series.TotalValue();
                        _ispos = this.Parent.Series.Items.Count;
                    }

                    // Makes one entry per series in range, using the series total, text and color.
                    // Entries are never merged here, so two series with the same text give two
                    // entries.
                    for( int y=0; y < _ispos; y++)
                    {
                       LegendValue _li = new LegendValue();
                       _li.Value = this.Parent.Series.Items[y].TotalValue();
                       _li.Label = this.Parent.Series.Items[y].Text;
                       _li.Color = this.Parent.Series.Items[y].Color;
                       string _format = "";

                        switch( this.ValueFormat )
                        {
                              case ValueFormat.Currency:
                                     _format =  _li.Value.ToString("c" + this.CasasDecimal.ToString() ) + " " + _li.Label;
                                     break;
                              case ValueFormat.Number:
                                     _format = _li.Value.ToString("n" + this.CasasDecimal.ToString() ) + " " + _li.Label;
                                     break;
                              default:
                                     float _fporc = 0;
                                     if( _ftotal > 0 )
                                     {
                                            _fporc = _li.Value / _ftotal * 100;
                                     }
                                     _format = _fporc.ToString("n" + this.CasasDecimal.ToString() ) + "% " + _li.Label;

                                     break;
                        }
                        _li.Format = _format;
                        _lchartvalue.Add( _li );
                    }

            }                           


        }

        /// <summary>
        /// Returns one cell size: the widest text plus the swatch, and the tallest text, each plus
        /// margins. For example, a widest text of 80 and height 13 give 80 + 10 + 4 = 94 by 13 + 4
        /// = 17. An empty list gives 4 by 4.
        /// </summary>
        private SizeF CalcMaxWidthText( Graphics Graphic )
        {
            SizeF _sizestr = new SizeF( 0,0);
            foreach ( LegendValue l in _lchartvalue )
            {
                SizeF size = Graphic.MeasureString( l.Format, this.Font);
                size.Width += widthleg;
                if( size.Width > _sizestr.Width )
                {
                    _sizestr.Width = size.Width;
                }

                if( size.Height > _sizestr.Height )
                {
                    _sizestr.Height = size.Height;
                }
            }
            _sizestr.Height += margtop + margbutton;
            _sizestr.Width  += margleft + margrigth;
            return _sizestr;
        }
        /// <summary>
        /// Grid shape of the legend: L rows by C columns.
        /// </summary>
        private struct Matriz
        {   
            public int L;
            public int C;

        }
        /// <summary>
        /// Chooses the grid and, for top or bottom, widens the cell width passed by ref. Example: a
        /// width of 400 and cells of 94 give C = 4. Ten entries then give L = 2 with remainder 2,
        /// rounded up to 3, and the cells become 100 wide.
        /// </summary>
        private Matriz MatrizLegend(ref SizeF _sizestr)
        {
            Matriz _matriz = new Matriz();

            if(( this.Align == AlignLegenda.alTop) || (this.Align == AlignLegenda.alButtom))
            {
                _matriz.C = (int) (this.Parent.Parent.Width / _sizestr.Width);
                // A cell wider than the whole area would give zero columns, so at least one column
                // is forced.
                if ( _matriz.C <= 0 )
                {
                    _matriz.C = 1;
                }
                   
                int _icount = this.Count;
                _matriz.L = _icount / _matriz.C;

                if( _icount % _matriz.C != 0  )
                {
                    _matriz.L = _matriz.L + 1;
                }
                // Cells are widened to split the full width evenly, using integer division. The
                // grid then spans the whole width instead of leaving a gap on the right.
                _sizestr.Width  = this.Parent.Parent.Width / _matriz.C;

            }else
            {
                _matriz.C = 1;
                _matriz.L = this.Count;
            }

            return _matriz;

        }



        /// <summary>
        /// Rect is the chart area and is passed by ref. When the legend is visible, Rect is shrunk
        /// by the legend's size on the aligned side, so the caller draws the chart beside the
        /// legend. When it is hidden, Rect is left untouched.
        /// </summary>
        public void draw(Graphics Graphic, ref Rectangle Rect )
        {
            if( this.Visible )
            { 
                // primeiro ler os valores gerais
                LoadItensLegenda();

                // criar uma matriz de acordo com o espaco
                SizeF _sizestr = this.CalcMaxWidthText( Graphic );

                Matriz _matriz = MatrizLegend( ref _sizestr);     
                

                // definir o retangulo de legenda
                Rectangle _rectlegend = new Rectangle();
                // The legend box is the grid size in cells times the cell size, truncated to whole
                // pixels.
                _rectlegend.Height = (int) (_matriz.L * _sizestr.Height) ;
                _rectlegend.Width = (int)  (_matriz.C * _sizestr.Width );

                if( (this.Align == AlignLegenda.alTop) || (this.Align == AlignLegenda.alButtom) || (this.Align == AlignLegenda.alLeft))
                {
                        _rectlegend.X = Rect.Left;
                }else
                {
                    // Right-aligned legends are placed against Rect.Width, measured from zero
                    // rather than from Rect.Left.
                    _rectlegend.X = Rect.Width - _rectlegend.Width;
                }

                if (( this.Align == AlignLegenda.alTop) || (this.Align == AlignLegenda.alLeft) || (this.Align == AlignLegenda.alRight))
                {
                    _rectlegend.Y = Rect.Top;
                }else
                {
                    // A bottom legend ends 5 pixels above Rect.Top + Rect.Height, because Y +
                    // height = Rect.Top + Rect.Height - 5.
                    _rectlegend.Y = Rect.Height - _rectlegend.Height + ( Rect.Top - 5);
                }

                // For top and left, both the origin and the size of the chart area change. For
                // bottom and right, only the size shrinks.
                if( this.Align == AlignLegenda.alTop )
                {
                    Rect.Y += _rectlegend.Height;
                    Rect.Height -= _rectlegend.Height;
                }else if( this.Align == AlignLegenda.alButtom )
                {
                    Rect.Height -= _rectlegend.Height;
                }else if( this.Align == AlignLegenda.alLeft )
                {
                    Rect.X += _rectlegend.Width;
                    Rect.Width -= _rectlegend.Width;
                }else if( this.Align == AlignLegenda.alRight )
                {
                    Rect.Width -= _rectlegend.Width;
                }

                // desenhar o retangulo
                using (SolidBrush fundo = new SolidBrush( this.BackColor ))
                    Graphic.FillRectangle( fundo, _rectlegend );

                // desenhar a matriz de legenda
                int _ipos = 0;
                // Entries are drawn row by row, left to right. Once they run out, the inner break
                // ends the row, and each later row breaks at its first cell.
                for(int l=0; l < _matriz.L; l ++)
                {
                    for(int c = 0; c < _matriz.C; c++)
                    {
                        if( _ipos < this.Count)
                        { 
                            LegendValue lv = (LegendValue) _lchartvalue[_ipos];


                            using (SolidBrush cor = new SolidBrush( lv.Color ))
                            using (Pen borda = new Pen( Color.Black ))
                            using (SolidBrush texto = new SolidBrush( this.ForeColor ))
                            {
                                // Each swatch is widthleg wide and one cell height minus the
                                // bottom margin tall, inset by the left and top margins in its
                                // cell. The black border is drawn over the fill using the same
                                // rectangle.
                                Graphic.FillRectangle( cor, (int)( margleft + _rectlegend.Left + _sizestr.Width * c ), (int)( margtop + _rectlegend.Top + _sizestr.Height * l ), widthleg, (int)( _sizestr.Height - margbutton ) );
                                Graphic.DrawRectangle( borda, (int)( margleft + _rectlegend.Left + _sizestr.Width * c ), (int)( margtop + _rectlegend.Top + _sizestr.Height * l ), widthleg, (int)( _sizestr.Height - margbutton ) );
                                // The text starts right after the swatch, at the same top as the
                                // swatch.
                                Graphic.DrawString( lv.Format, this.Font, texto, margleft + widthleg + _rectlegend.Left + _sizestr.Width * c, margtop + _rectlegend.Top + _sizestr.Height * l ); 
                            }
                            _ipos += 1;
                        }else
                        {
                            break;
                        }
                    }
                }
            }


        }



       



    }
}
