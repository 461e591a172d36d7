/*
 * Base class for chart kinds. Draw first checks that at least one serie has values, then runs a
 * fixed pipeline: axis labels, grid, Calculate and DrawGraphics. The pipeline works on one
 * rectangle passed by reference, so each step sees the area the previous step leaves. Subclasses
 * override Calculate and DrawGraphics to lay out and paint their shapes, and CanDrawLabelGrid to
 * drop the axes and grid. A static pen and brush, cached by colour and shared by all instances,
 * back the drawing helpers.
 */
using System;
using System.Drawing;

namespace System.Landix
{
    public class ChartType
    {
        /// <summary>
        /// The owning chart, whose axes, grid and series every step reads; when it is null, Draw
        /// does nothing.
        /// </summary>
        protected internal Chart _parent;
        /// <summary>
        /// Shared by all chart types; replaced, and the old one disposed, whenever a different
        /// colour is requested.
        /// </summary>
        private static Pen currentPen = new Pen(Color.Black);
        private static Color currentPenColor = Color.Black;
        private static SolidBrush currentBrush = new SolidBrush(Color.Red);
        private static Color currentBrushColor = Color.Red;

        public ChartType(Chart Parent)
        {
            _parent = Parent;
        }

        protected virtual Boolean CanDrawLabelGrid()
        {
            return true;
        }

        protected virtual void Calculate(Graphics Graphic, ref Rectangle Rect)
        {
        }

        protected virtual void DrawGraphics(Graphics Graphic)
        {
        }

        /// <summary>
        /// The margins are taken even when labels are off, so every chart type draws inside the
        /// same inset: 10 pixels off the top and 2 off the right.
        /// </summary>
        protected void DrawLabels(Graphics Graphic, ref Rectangle Rect)
        {
            Rect.Y += 10;
            Rect.Height -= 10;
            Rect.Width -= 2;
            if (!(CanDrawLabelGrid())) return;

            if (_parent != null)
            {
                // Both axes load their labels before either one draws; each DrawAxis gets the
                // rectangle by reference and can narrow it for the next step.
                _parent.YAxis.LoadLabels();
                _parent.XAxis.LoadLabels();

                _parent.YAxis.DrawAxis(Graphic, ref Rect);
                _parent.XAxis.DrawAxis(Graphic, ref Rect);
            }
        }

        protected void DrawGridLines(Graphics Graphic, ref Rectangle Rect)
        {
            if (!(CanDrawLabelGrid())) return;
            if (_parent == null) return;

            Rectangle oldRect = Rect;
            Region oldClip = Graphic.Clip;
            Rectangle newReg = oldRect;
            // The clip is one pixel wider and taller than the rectangle because DrawRectangle
            // covers width + 1 by height + 1 pixels; without it, the right and bottom border lines
            // would be cut off.
            newReg.Height += 1;
            newReg.Width += 1;
            Graphic.Clip = new Region(newReg);

            Rectangle r = Rect;

            SolidBrush sb = new SolidBrush(_parent.Grid.BackColor);

            Graphic.FillRectangle(sb, r);
            sb.Dispose();

            Pen gridpen = new Pen(_parent.Grid.LineColor);

            Graphic.DrawRectangle(gridpen, r);

            gridpen.Dispose();

            Pen penLines = new Pen(_parent.Grid.LineColor);

            int p;

            if (_parent.Grid.DrawLineY && _parent.YAxis.MajorTickValues != null)
            {
                // Tick values are used directly as pixel coordinates, truncated to int.
                foreach (float TickValue in _parent.YAxis.MajorTickValues)
                {
                    p = (int)TickValue;
                    Graphic.DrawLine(penLines, Rect.Left, p, Rect.Right, p);
                }
            }

            if (_parent.Grid.DrawLineX && _parent.XAxis.MajorTickValues != null)
            {
                foreach (float TickValue in _parent.XAxis.MajorTickValues)
                {
                    p = (int)TickValue;
                    Graphic.DrawLine(penLines, p, Rect.Top, p, Rect.Bottom);
                }
            }
            penLines.Dispose();
            // Restores the caller's clip so later drawing is not confined to the grid.
            Graphic.Clip = oldClip;
        }

        private Boolean LiberaPintura()
        {
            if (_parent == null) return false;
            if (_parent.Series == null) return false;

            // Drawing is allowed when any serie holds at least one value; if all series are empty,
            // the whole pipeline is skipped.
            foreach (ChartSerie ms in _parent.Series.Items)
            {
                if (ms.Items.Count > 0) return true;
            }
            return false;
        }

        public void Draw(Size size, Graphics Graphic, ref Rectangle Rect)
        {
            if(!LiberaPintura()) return;
            DrawLabels(Graphic, ref Rect);
            DrawGridLines(Graphic, ref Rect);
            // Calculate runs after the labels and the grid, so it lays out shapes inside the
            // rectangle they leave.
            Calculate(Graphic, ref Rect);
            DrawGraphics(Graphic);
        }

        /// <summary>
        /// Callers must neither dispose the returned pen nor keep it, because a later call with
        /// another colour disposes it. For example, two calls with Black return the same pen, and a
        /// following call with Red frees that pen.
        /// </summary>
        protected static Pen CurrentPen(Color color)
        {
            if (color != currentPenColor)
            {
                currentPen.Dispose();
                currentPen = new Pen(color);
                currentPenColor = color;
            }
            return currentPen;
        }

        protected static SolidBrush CurrentBrush(Color color)
        {
            if (color != currentBrushColor)
            {
                currentBrush.Dispose();
                currentBrush = new SolidBrush(color);
                currentBrushColor = color;
            }
            return currentBrush;
        }
    }
}
