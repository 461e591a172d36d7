/*
 * Lays out and paints a line chart for a Chart parent. Calculate joins each pair of neighbouring
 * values in a series with a Line segment and stores the segments. X comes from the X axis major
 * tick positions, and Y from a Y axis scale chosen by ZeroBase. DrawGraphics paints the stored
 * list, so Calculate must run first. Every segment takes its series colour; item colours and the
 * legend style are not read here.
 */
namespace System.Landix
{
    using System.Collections;
    using System.Drawing;

    public class ChartTypeLine : ChartType, IDisposable
    {
        #region Members
        /// <summary>
        /// Segments from the last Calculate; DrawGraphics casts each entry to Line.
        /// </summary>
        private ArrayList lines;
        #endregion

        #region Create Destroy
        public ChartTypeLine(Chart Parent)
            : base (Parent)
        {
            lines = new ArrayList();
        }

        ~ChartTypeLine()
        {
            Dispose(false);
        }
        #endregion

        #region Public Methods
        protected class Line
        {
            #region Members
            Color color;

            private Point _p1;
            private Point _p2;
            #endregion

            #region Create Destroy
            public Line(Color Color, Point P1, Point P2)
            {
                color = Color;
                _p1 = P1;
                _p2 = P2;
            }
            #endregion

            #region Public Methods
            public void Draw(Graphics Graphic)
            {
                Graphic.DrawLine(ChartType.CurrentPen(color), _p1.X, _p1.Y, _p2.X, _p2.Y);
            }
            #endregion
        }


        #region Protected Methods
        /// <summary>
        /// A series of n items yields n - 1 segments, so a series with one item or none adds
        /// nothing. Point i takes its X from MajorTickValues[i], which therefore needs at least as
        /// many entries as the longest series has items.
        /// </summary>
        protected override void Calculate(Graphics Graphic, ref Rectangle Rect)
        {
            // Segments of an earlier Draw are dropped, so a redraw paints only the new layout.
            lines.Clear();
            #region zerobase = NAO
            if (_parent.YAxis.ZeroBase == 0)
            {
                float minvalue = _parent.YAxis.MinValue;
                float heightratio = (float)(_parent.YAxis.ButtonZero - Rect.Top) / (float)(_parent.YAxis.MaxValue - minvalue);

                for (int ParamSerie = 0; ParamSerie < _parent.Series.Items.Count; ParamSerie++)
                {
                    for (int ParamItem = 0; ParamItem < _parent.Series.Items[ParamSerie].Items.Count - 1; ParamItem++)
                    {
                        float value = _parent.Series.Items[ParamSerie].Items[ParamItem].Value;
                        Point P1 = new Point();
                        P1.X = (int)_parent.XAxis.MajorTickValues[ParamItem];
                        // Same mapping as the bar type's top edge: ButtonZero 300, Top 100, Min 10
                        // and Max 50 give 5 pixels per unit, so a value of 30 lands at Y 200. The
                        // int cast truncates where the bar type rounds, so 249.8 becomes 249.
                        P1.Y = (int)(_parent.YAxis.ButtonZero - (heightratio * (value - minvalue)));

                        value = _parent.Series.Items[ParamSerie].Items[ParamItem + 1].Value;
                        Point P2 = new Point();
                        P2.X = (int)_parent.XAxis.MajorTickValues[ParamItem + 1];
                        P2.Y = (int)(_parent.YAxis.ButtonZero - (heightratio * (value - minvalue)));

                        Color linecolor = _parent.Series.Items[ParamSerie].Color;

                        lines.Add(new Line(linecolor, P1, P2));
                    }
                }
            }
            #endregion
            #region zerobase = ZERO
            else
                if (_parent.YAxis.ZeroBase == 1)
                {
                    for (int ParamSerie = 0; ParamSerie < _parent.Series.Items.Count; ParamSerie++)
                    {
                        for (int ParamItem = 0; ParamItem < _parent.Series.Items[ParamSerie].Items.Count - 1; ParamItem++)
                        {
                            Point P1 = new Point();
                            Point P2 = new Point();

                            float value = _parent.Series.Items[ParamSerie].Items[ParamItem].Value;
                            // Each end of a segment picks its own scale, so a segment that crosses
                            // zero uses MaxValue above ButtonZero and MinValue below it.
                            if (value >= 0)
                            {
                                float heightratio = (float)(_parent.YAxis.ButtonZero - Rect.Top) / (float)_parent.YAxis.MaxValue;
                                P1.X = (int)_parent.XAxis.MajorTickValues[ParamItem];
                                P1.Y = (int)(_parent.YAxis.ButtonZero - (heightratio * value));
                            }
                            else
                            {
                                float heightratio = (float)(Rect.Bottom - _parent.YAxis.ButtonZero) / (float)_parent.YAxis.MinValue;
                                P1.X = (int)_parent.XAxis.MajorTickValues[ParamItem];
                                // Example: Bottom 400, ButtonZero 300 and MinValue -20 give a
                                // ratio of -5, so a value of -10 lands at 300 + 50 = 350, below
                                // ButtonZero.
                                P1.Y = (int)(_parent.YAxis.ButtonZero + (heightratio * value));
                            }

                            value = _parent.Series.Items[ParamSerie].Items[ParamItem + 1].Value;
                            if (value >= 0)
                            {
                                float heightratio = (float)(_parent.YAxis.ButtonZero - Rect.Top) / (float)_parent.YAxis.MaxValue;
                                P2.X = (int)_parent.XAxis.MajorTickValues[ParamItem + 1];
                                P2.Y = (int)(_parent.YAxis.ButtonZero - (heightratio * value));
                            }
                            else
                            {
                                float heightratio = (float)(Rect.Bottom - _parent.YAxis.ButtonZero) / (float)_parent.YAxis.MinValue;
                                P2.X = (int)_parent.XAxis.MajorTickValues[ParamItem + 1];
                                P2.Y = (int)(_parent.YAxis.ButtonZero + (heightratio * value));
                            }

                            Color linecolor = _parent.Series.Items[ParamSerie].Color;

                            lines.Add(new Line(linecolor, P1, P2));
                        }
                    }
                }
            #endregion
            #region zerobase = SIM
                else
                {
                    // One ratio serves every point, and Y is ButtonZero + ratio * value. Example:
                    // Bottom 400, ButtonZero 100 and MinValue 60 give 5, so a value of 40 lands at
                    // Y 300. That is the same Y as the far end of the bar type's rectangle in this
                    // mode.
                    float heightratio = (float)(Rect.Bottom - _parent.YAxis.ButtonZero) / (float)_parent.YAxis.MinValue;

                    for (int ParamSerie = 0; ParamSerie < _parent.Series.Items.Count; ParamSerie++)
                    {
            
                        for (int ParamItem = 0; ParamItem < _parent.Series.Items[ParamSerie].Items.Count - 1; ParamItem++)
                        {
                            Point P1 = new Point();
                            Point P2 = new Point();

                            float value = _parent.Series.Items[ParamSerie].Items[ParamItem].Value;
                            P1.X = (int)_parent.XAxis.MajorTickValues[ParamItem];
                            P1.Y = (int)(_parent.YAxis.ButtonZero + (heightratio * value));

                            value = _parent.Series.Items[ParamSerie].Items[ParamItem + 1].Value;
                            P2.X = (int)_parent.XAxis.MajorTickValues[ParamItem + 1];
                            P2.Y = (int)(_parent.YAxis.ButtonZero + (heightratio * value));

                            Color linecolor = _parent.Series.Items[ParamSerie].Color;
                            lines.Add(new Line(linecolor, P1, P2));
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
            // Each series is painted in full before the next, so later series draw over earlier
            // ones where they cross.
            foreach (Line line in lines)
            {
                line.Draw(Graphic);
            }
        }
        #endregion

        #region IDisposable Members

        private bool disposed;

        /// <summary>
        /// Only an explicit Dispose clears the list; the finalizer path leaves it alone. The flag
        /// is set on every call, so repeat calls do nothing more.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!disposed)
            {
                if (disposing)
                {
                    // Dispose managed resources
                    if (lines != null)
                    {
                        lines.Clear();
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
