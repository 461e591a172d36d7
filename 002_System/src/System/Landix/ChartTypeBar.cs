/*
 * Lays out and paints a bar chart for a Chart parent. Calculate turns every value of every series
 * into a Bar rectangle and stores it in a list. It takes the vertical scale from the parent's Y
 * axis (ButtonZero, MinValue, MaxValue, ZeroBase) and the horizontal placement from the X axis
 * tick spacing. DrawGraphics only paints that list, so nothing appears until Calculate has run.
 * Within one tick slot the bars of all series sit side by side in series order.
 */
namespace System.Landix
{
    using System.Collections;
    using System.Drawing;
    using System.Drawing.Drawing2D;

    public class ChartTypeBar : ChartType, IDisposable
    {
        #region Members
        /// <summary>
        /// Bars built by the last Calculate and read by DrawGraphics, which casts each entry to
        /// Bar.
        /// </summary>
        private ArrayList bars;
        #endregion

        #region Create Destroy
        public ChartTypeBar(Chart Parent)
            : base(Parent)
        {
            bars = new ArrayList();
        }

        ~ChartTypeBar()
        {
            Dispose(false);
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// One rectangle ready to paint. Position and size stay float until Draw, where the int
        /// casts truncate toward zero, so a width of 20.67 paints as 20.
        /// </summary>
        protected class Bar
        {
            #region Members
            Color color;
            float x;
            float y;
            float width;
            float height;
            #endregion

            #region Create Destroy
            public Bar(Color Color, float X, float Y, float Width, float Height)
            {
                color = Color;
                x = X;
                y = Y;
                width = Width;
                height = Height;
            }
            #endregion

            #region Public Methods
            public void Draw(Graphics Graphic)
            {
                Graphic.FillRectangle(ChartType.CurrentBrush(color), new Rectangle((int)x, (int)y, (int)width, (int)height));
                // The black outline is drawn after the fill, so it stays visible on top of it.
                Graphic.DrawRectangle(ChartType.CurrentPen(Color.Black), new Rectangle((int)x, (int)y, (int)width, (int)height));
            }
            #endregion
        }

        #region Protected Methods
        /// <summary>
        /// Chooses one of three layouts by YAxis.ZeroBase: 0, 1, or any other value. In all three,
        /// a bar's left edge is Rect.Left, plus item index times tick spacing, plus series index
        /// times bar width, plus a 5 pixel border. Example: spacing 70 with 3 series gives a width
        /// of (70 - 10) / 3 = 20, so item 2 of series 1 starts at Rect.Left + 140 + 20 + 5.
        /// </summary>
        protected override void Calculate(Graphics Graphic, ref Rectangle Rect)
        {
            // Bars of an earlier Draw are dropped, so a redraw paints only the new layout.
            bars.Clear();
            #region zerobase = NAO
            if (_parent.YAxis.ZeroBase == 0)
            {
                float minvalue = _parent.YAxis.MinValue;
                // Maps MinValue..MaxValue onto ButtonZero..Rect.Top. Example: ButtonZero 300, Top
                // 100, Min 10 and Max 50 give 200 / 40 = 5 pixels per unit, so a value of 30 gets
                // a top of 300 - 5 * 20 = 200 and a height of 100.
                float heightratio = (float)(_parent.YAxis.ButtonZero - Rect.Top) / (float)(_parent.YAxis.MaxValue - minvalue);
                float ParamXTickSpacing = _parent.XAxis.FTickSpacing;

                float borderspacing = 5;
                float serieslength = _parent.Series.Items.Count;
                float barwidth = (ParamXTickSpacing - (borderspacing * 2)) / serieslength;

                for (int ParamSerie = 0; ParamSerie < _parent.Series.Items.Count; ParamSerie++)
                {
                    for (int ParamItem = 0; ParamItem < _parent.Series.Items[ParamSerie].Items.Count; ParamItem++)
                    {
                        float value = _parent.Series.Items[ParamSerie].Items[ParamItem].Value;
                        int barx = (int)Math.Round((double)(Rect.Left + (ParamItem * ParamXTickSpacing) + (ParamSerie * barwidth) + borderspacing));
                        // bary holds the top Y of the bar, not its height; the height passed
                        // on is ButtonZero minus this top.
                        int bary = (int)Math.Round((double)(_parent.YAxis.ButtonZero - (heightratio * (value - minvalue))));
                        Color barcolor = _parent.Series.Items[ParamSerie].Items[ParamItem].Color;

                        // With the series-label legend style, every bar of a series takes the
                        // series colour instead of its item's own colour.
                        if (_parent.Legend.Style == Style.Serie_Label)
                        {
                            barcolor = _parent.Series.Items[ParamSerie].Color;
                        }

                        bars.Add(new Bar(barcolor, barx, bary, barwidth, _parent.YAxis.ButtonZero - bary));
                    }
                }
            }
            #endregion
            #region zerobase = ZERO
            else
                if (_parent.YAxis.ZeroBase == 1)
                {
                    float ParamXTickSpacing = _parent.XAxis.FTickSpacing;
                    int borderspacing = 5;
                    int serieslength = _parent.Series.Items.Count;
                    // This branch divides in integers, so 60 / 7 gives 8 and the remainder is
                    // dropped. With no series, the division throws DivideByZeroException before
                    // the loop starts.
                    int barwidth = (int)(ParamXTickSpacing - (borderspacing * 2)) / serieslength;

                    for (int ParamSerie = 0; ParamSerie < _parent.Series.Items.Count; ParamSerie++)
                    {
                        for (int ParamItem = 0; ParamItem < _parent.Series.Items[ParamSerie].Items.Count; ParamItem++)
                        {
                            float value = _parent.Series.Items[ParamSerie].Items[ParamItem].Value;
                            // Values of zero and above grow up from ButtonZero, scaled by
                            // MaxValue. Negative values grow down from it, scaled by MinValue.
                            if (value >= 0)
                            {
                                float heightratio = (float)(_parent.YAxis.ButtonZero - Rect.Top) / (float)_parent.YAxis.MaxValue;
                                int barx = (int)Math.Round((double)(Rect.Left + (ParamItem * ParamXTickSpacing) + (ParamSerie * barwidth) + borderspacing));
                                int bary = (int)Math.Round((double)(_parent.YAxis.ButtonZero - (heightratio * value)));
                                Color barcolor = _parent.Series.Items[ParamSerie].Items[ParamItem].Color;

                                if (_parent.Legend.Style == Style.Serie_Label)
                                {
                                    barcolor = _parent.Series.Items[ParamSerie].Color;
                                }

                                bars.Add(new Bar(barcolor, barx, bary, barwidth, _parent.YAxis.ButtonZero - bary));
                            }
                            else
                            {
                                // Example: Bottom 400, ButtonZero 300 and MinValue -20 give a
                                // ratio of 100 / -20 = -5. A value of -10 then gives bary 400 - 50
                                // = 350, and the bar starts at ButtonZero with height 400 - 350 =
                                // 50, spanning 300 to 350.
                                float heightratio = (float)(Rect.Bottom - _parent.YAxis.ButtonZero) / (float)_parent.YAxis.MinValue;
                                int barx = (int)Math.Round((double)(Rect.Left + (ParamItem * ParamXTickSpacing) + (ParamSerie * barwidth) + borderspacing));
                                int bary = (int)Math.Round((double)(Rect.Bottom - (heightratio * value)));
                                Color barcolor = _parent.Series.Items[ParamSerie].Items[ParamItem].Color;

                                if (_parent.Legend.Style == Style.Serie_Label)
                                {
                                    barcolor = _parent.Series.Items[ParamSerie].Color;
                                }

                                bars.Add(new Bar(barcolor, barx, _parent.YAxis.ButtonZero, barwidth, Rect.Bottom - bary));
                            }
                        }
                    }
                }
            #endregion
            #region zerobase = SIM
                else
                {
                    // Every bar in this branch is anchored at ButtonZero with height Rect.Bottom -
                    // bary, which is heightratio * value before rounding. Example: Bottom 400,
                    // ButtonZero 100 and MinValue 60 give a ratio of 5, so a value of 40 gives
                    // bary 200 and a bar running from 100 down to 300.
                    float heightratio = (float)(Rect.Bottom - _parent.YAxis.ButtonZero) / (float)_parent.YAxis.MinValue;
                    float ParamXTickSpacing = _parent.XAxis.FTickSpacing;

                    float borderspacing = 5;
                    float serieslength = _parent.Series.Items.Count;
                    float barwidth = (ParamXTickSpacing - (borderspacing * 2)) / serieslength;

                    for (int ParamSerie = 0; ParamSerie < _parent.Series.Items.Count; ParamSerie++)
                    {
                        for (int ParamItem = 0; ParamItem < _parent.Series.Items[ParamSerie].Items.Count; ParamItem++)
                        {
                            float value = _parent.Series.Items[ParamSerie].Items[ParamItem].Value;
                            int barx = (int)Math.Round((double)(Rect.Left + (ParamItem * ParamXTickSpacing) + (ParamSerie * barwidth) + borderspacing));
                            int bary = (int)Math.Round((double)(Rect.Bottom - (heightratio * value)));
                            Color barcolor = _parent.Series.Items[ParamSerie].Items[ParamItem].Color;

                            if (_parent.Legend.Style == Style.Serie_Label)
                            {
                                barcolor = _parent.Series.Items[ParamSerie].Color;
                            }

                            bars.Add(new Bar(barcolor, barx, _parent.YAxis.ButtonZero, barwidth, Rect.Bottom - bary));
                        }
                    }
                }
            #endregion
        }

        protected override bool CanDrawLabelGrid()
        {
            return true;
        }

        protected override void DrawGraphics(Graphics Graphic)
        {
            // Paints in the order Calculate added the bars, series by series, so a later bar that
            // overlaps an earlier one covers it.
            foreach (Bar bar in bars)
            {
                bar.Draw(Graphic);
            }
        }
        #endregion

        #region IDisposable Members

        private bool disposed;

        /// <summary>
        /// Only an explicit Dispose clears the list; the finalizer passes false and leaves the list
        /// alone. The flag is set on every call, so later calls do nothing more.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources
                    if (bars != null)
                    {
                        bars.Clear();
                    }
                }
            }
            disposed = true;
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #endregion
    }
}
