/*
 * Draws circular arcs and pies by stepping through the angle in fixed increments and joining the
 * points with straight lines or filled slices. Every routine inscribes the circle in the
 * rectangle: the center is the rectangle's midpoint and the radius is half its shorter side.
 * Angles are given in degrees from the positive x axis and turn clockwise on screen, because y
 * grows downward. DrawPie draws both radii through XYCircunferencia and then the outline through
 * DrawArc; FillPie fills the same fan of slices with no outline.
 */
using System;
using System.Drawing;

namespace System.Landix
{
    public class Ldx_Drawing2D
    {
        #region Pie
        /// <summary>
        /// Example: a rectangle at (10,20) sized 100x60 gives center (60,50) and radius 30, so a
        /// start angle of 90 puts the first radius end at (60,80). A negative sweep still draws
        /// both radii, but DrawArc then draws no arc.
        /// </summary>
        public void DrawPie(Graphics _Graphics, Pen _Pen, Rectangle _Rect, double _StartAngle, double SweepAngle)
        {
            Point _Center = XYCentroRect(_Rect);
            float _Raio = MenorPartRect(_Rect) / 2;
            Point _nPoint = XYCircunferencia(_StartAngle, _Center, _Raio);
            
            _Graphics.DrawLine(_Pen, _Center.X, _Center.Y, _nPoint.X, _nPoint.Y);
            
            _nPoint = XYCircunferencia(_StartAngle + SweepAngle, _Center, _Raio);
            _Graphics.DrawLine(_Pen, _Center.X, _Center.Y, _nPoint.X, _nPoint.Y);

            DrawArc(_Graphics, _Pen, _Rect, _StartAngle, SweepAngle);
        }

        /// <summary>
        /// Each step fills a polygon of center, previous point, current point and center again,
        /// which is in effect a triangular slice. The first slice is degenerate because the
        /// previous and current points coincide. A negative sweep fills nothing.
        /// </summary>
        public void FillPie(Graphics _Graphics, SolidBrush _Brush, Rectangle _Rect, double _StartAngle, double SweepAngle) 
        {
            Point _Center = XYCentroRect(_Rect);
            float _Raio = MenorPartRect(_Rect) / 2;
            double _x = 0;
            double _y = 0;
            double StartAngle = _StartAngle * (Math.PI / 180);
            double EndAngle = (_StartAngle + SweepAngle) * (Math.PI / 180);
            bool primeiro = true;
            
            while (StartAngle <= EndAngle)
            {
                // Reduces to Center.X + radius * cos(angle), because the other Center terms
                // cancel.
                double xr = ((_Center.X)) + (((_Center.X)) + _Raio * Math.Cos(StartAngle) - ((_Center.X)));
                double yr = ((_Center.Y)) + (((_Center.Y)) + _Raio * Math.Sin(StartAngle) - ((_Center.Y)));

                if (primeiro)
                {
                    _x = xr;
                    _y = yr;
                    primeiro = false;
                }
                Point ponto1 = new Point((_Center.X), (_Center.Y));
                Point ponto2 = new Point((int)Math.Round(_x), (int)Math.Round(_y));
                Point ponto3 = new Point((int)Math.Round(xr), (int)Math.Round(yr));
                Point ponto4 = new Point((_Center.X), (_Center.Y));
                _Graphics.FillPolygon(_Brush, new Point[4] { ponto1, ponto2, ponto3, ponto4 });
                _x = xr;
                _y = yr;

                // Once the step overshoots, the angle is clamped to EndAngle so the last slice
                // ends exactly on the edge of the sweep.
                StartAngle += _roundarc;

                if (StartAngle > EndAngle) 
                {
                    StartAngle = EndAngle;
                    xr = ((_Center.X)) + (((_Center.X)) + _Raio * Math.Cos(StartAngle) - ((_Center.X)));
                    yr = ((_Center.Y)) + (((_Center.Y)) + _Raio * Math.Sin(StartAngle) - ((_Center.Y)));
                    ponto1 = new Point((_Center.X), (_Center.Y));
                    ponto2 = new Point((int)Math.Round(_x), (int)Math.Round(_y));
                    ponto3 = new Point((int)Math.Round(xr), (int)Math.Round(yr));
                    ponto4 = new Point((_Center.X), (_Center.Y));
                    _Graphics.FillPolygon(_Brush, new Point[4] { ponto1, ponto2, ponto3, ponto4 });
                    break;
                }
            }
        }
        #endregion

        #region Braco
        public void DrawArc(Graphics _Graphics, Pen _Pen, Rectangle _Rect, double _StartAngle, double SweepAngle)
        {
            DrawArc(_Graphics, _Pen, _Rect, _StartAngle, SweepAngle, _roundarc);
        }

        /// <summary>
        /// RoundCirc is the step in radians and must be positive, or the angle never passes
        /// EndAngle and the loop never ends. Example with start 0 and sweep 30: the end is about
        /// 0.5236 rad, and points are taken at 0, 0.1296, 0.2593, 0.3889 and 0.5185. The overshoot
        /// to 0.6481 is then clamped to 0.5236 for one short final segment.
        /// </summary>
        private void DrawArc(Graphics _Graphics, Pen _Pen, Rectangle _Rect, double _StartAngle, double SweepAngle, double RoundCirc)
        {
            Point _Center = XYCentroRect(_Rect);
            float _Raio = MenorPartRect(_Rect) / 2;
            double _x = 0;
            double _y = 0;
            double StartAngle = _StartAngle * (Math.PI / 180);
            double EndAngle = (_StartAngle + SweepAngle) * (Math.PI / 180);
            bool primeiro = true;

            while (StartAngle <= EndAngle)
            {
                double xr = ((_Center.X)) + (((_Center.X)) + _Raio * Math.Cos(StartAngle) - ((_Center.X)));
                double yr = ((_Center.Y)) + (((_Center.Y)) + _Raio * Math.Sin(StartAngle) - ((_Center.Y)));

                if (primeiro)
                {
                    _x = xr;
                    _y = yr;
                    primeiro = false;
                }
                // On the first pass this is a zero-length line, since the previous point was just
                // set to the current one.
                _Graphics.DrawLine(_Pen, (int)Math.Round(_x), (int)Math.Round(_y), (int)Math.Round(xr), (int)Math.Round(yr));
                _x = xr;
                _y = yr;

                StartAngle += RoundCirc;

                if (StartAngle > EndAngle) 
                {
                    StartAngle = EndAngle;
                    xr = ((_Center.X)) + (((_Center.X)) + _Raio * Math.Cos(StartAngle) - ((_Center.X)));
                    yr = ((_Center.Y)) + (((_Center.Y)) + _Raio * Math.Sin(StartAngle) - ((_Center.Y)));
                    _Graphics.DrawLine(_Pen, (int)Math.Round(_x), (int)Math.Round(_y), (int)Math.Round(xr), (int)Math.Round(yr));
                    break;
                }
            }

        }
        #endregion

        #region Private

        /// <summary>
        /// Angular step in radians, about 7.4 degrees, so a full circle takes roughly 49 segments.
        /// </summary>
        private const double _roundarc = 0.12962634016 ;

        /// <summary>
        /// Determina o centro do retangulo.
        /// </summary>
        private Point XYCentroRect(Rectangle _Rect)
        {
            // Uses integer division, so a width of 101 at left 0 gives center x 50.
            return new Point((_Rect.Width / 2) + _Rect.Left, (_Rect.Height / 2) + _Rect.Top);
        }
        private float MenorPartRect(Rectangle _Rect)
        {
            // Returned as float, so halving keeps the fraction: a shorter side of 101 gives radius
            // 50.5.
            return _Rect.Width < _Rect.Height ? _Rect.Width : _Rect.Height;
        }

        /// <summary>
        /// Converts degrees itself and rounds by adding 0.5 and then truncating, which rounds half
        /// up for non-negative coordinates; the arc loops use Math.Round instead.
        /// </summary>
        private Point XYCircunferencia(double _Angulo, Point _PCenter, double _Raio)
        { 
            return new Point(
                            (int)(_PCenter.X + _Raio * Math.Cos(_Angulo * Math.PI / 180) + 0.5),
                            (int)(_PCenter.Y + _Raio * Math.Sin(_Angulo * Math.PI / 180) + 0.5)
                            );
        }

        #endregion
    }
}
