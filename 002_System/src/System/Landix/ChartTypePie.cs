/*
 * Draws a pie from the first serie of the parent chart, one slice per value, with no axes or grid.
 * On every Draw, Calculate rebuilds the list of slice records and turns each value's share of the
 * absolute total into a sweep angle. DrawGraphics then fills and outlines each slice in list
 * order. Disposing only empties the slice list.
 */
using System;
using System.Collections;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Text;


namespace System.Landix
{
    public class ChartTypePie : ChartType, IDisposable
    {
        private ArrayList pies;
        private bool disposed;

        /// <summary>
        /// Turns off the axis labels and grid lines in the base Draw pipeline.
        /// </summary>
        protected override bool CanDrawLabelGrid()
        {
            return false;
        }

        public ChartTypePie(Chart Parent)
            : base(Parent)
        {
            // Calculate empties this list before it adds the slices of each Draw.
            pies = new ArrayList();
        }

        ~ChartTypePie()
        {
            Dispose(false);
        }

        protected override void Calculate(Graphics Graphic, ref Rectangle Rect)
        {
            pies.Clear();
            // _parent and its Series are non-null here, because Draw reaches Calculate only after
            // LiberaPintura has checked both.
            ChartSeries series = _parent.Series;

            if (series.Items.Count > 0)
            {
                // Only the first serie is drawn; any further series are ignored.
                ChartSerie ms = series.Items[0];
                // The total of the absolute values, as each slice takes its value's absolute size.
                float total = 0;
                foreach (ChartValue val in ms.Items)
                    total += Math.Abs(val.Value);
                // An empty or all-zero series has no slice to draw.
                if (total == 0) return;
                // Degrees per unit of value. For example, a total of 200 gives 1.8, so a value of
                // 50 sweeps 90°.
                float oneValue = (360 / total);
                // Slices start at 0°, which GDI+ places on the positive x-axis, and run clockwise,
                // each one starting where the previous one ended.
                float iterStart = 0;

                float graus;
                foreach (ChartValue val in ms.Items)
                {
                    graus = (oneValue * Math.Abs(val.Value));
                    // Every slice uses the same ellipse, inset 5 pixels from each side of the
                    // rectangle.
                    pies.Add(new pie(val.Color, Rect.Left + 5, Rect.Top + 5, Rect.Width - 10, Rect.Height - 10, iterStart, graus));
                    iterStart += graus;
                }
            }
        }

        protected override void DrawGraphics(Graphics Graphic)
        {
            foreach (pie xPie in pies)
            {
                xPie.Draw(Graphic);
            }
        }

        /// <summary>
        /// Only the explicit Dispose path clears the list; the finalizer just sets the flag.
        /// </summary>
        private void Dispose(bool disposing)
        {
            if (!(disposed))
            {
                if ((disposing))
                {
                    if (pies != null)
                    {
                        pies.Clear();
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

        /// <summary>
        /// Holds one slice's colour, bounding ellipse and angles, as computed by Calculate.
        /// </summary>
        protected class pie
        {
            private Color color;
            private float x;
            private float y;
            private float width;
            private float height;
            private float startAngle;
            private float sweepAngle;

            public pie(Color Color, float X, float Y, float Width, float Height, float StartAngle, float SweepAngle)
            {
                color = Color;
                x = X;
                y = Y;
                width = Width;
                height = Height;
                startAngle = StartAngle;
                sweepAngle = SweepAngle;
            }

            public void Draw(Graphics Graphic)
            {
                Ldx_Drawing2D drawSup = new Ldx_Drawing2D();
                // The slice is filled with the value's colour first and then outlined in black, so
                // the outline stays on top; both use the shared cached brush and pen.
                drawSup.FillPie(Graphic, CurrentBrush(color), new Rectangle((int)x, (int)y, (int)width, (int)height), startAngle, sweepAngle);
                drawSup.DrawPie(Graphic, CurrentPen(Color.Black), new Rectangle((int)x, (int)y, (int)width, (int)height), startAngle, sweepAngle);
            }
        }

    }
}
