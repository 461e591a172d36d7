/*
 * Takes a print-time snapshot of a report band and renders it. The constructor calls the band's
 * ppbeforeprint, copies its bounds, back color and print flag, wraps each child control in a
 * ppLabelBaseRunTime, then calls ppafterprint. draw renders the band into an off-screen bitmap as
 * wide as the target rectangle and as tall as the band. It copies the bitmap onto the target only
 * when Print is set.
 */
using System.Drawing;
using System.Collections;


namespace System.Landix
{
    public class ppBandBaseRunTime
    {
        #region Attributes & Propriets

        private ArrayList _arrcomponentes = new ArrayList();

        private Rectangle _bounds;
        private Color _backcolor;
        private bool _print;

        public ArrayList Componentes
        {
            get
            {
                return _arrcomponentes;
            }
            set
            {
                _arrcomponentes = value;
            }

        }

        internal int Height
        {
            get
            {
                return _bounds.Height;
            }
        }

        internal Color BackColor
        {
            get
            {
                return _backcolor;
            }
            set
            {
                _backcolor = value;
            }
        }

        internal bool Print
        {
            get
            {
                return _print;
            }
            set
            {
                _print = value;
            }
        }

        #endregion

        internal ppBandBaseRunTime (ppBandBase _ppbandbase)
        {
            // Runs before anything is copied, so whatever it sets on the band is what gets
            // captured.
            _ppbandbase.ppbeforeprint();
            _bounds = _ppbandbase.Bounds;
            _backcolor = _ppbandbase.BackColor;
            _print = _ppbandbase.Print;

            // The foreach casts each control, so every control in the band must be a ppLabelBase
            // or the cast throws.
            foreach( ppLabelBase _ppLB in _ppbandbase.Controls )
            {
                _arrcomponentes.Add(new ppLabelBaseRunTime(_ppLB));
            }

            _ppbandbase.ppafterprint();
        }

        internal virtual void draw (Graphics _graphics, ref Rectangle _rec )
        {
            Bitmap bitmap = new Bitmap(_rec.Width, _bounds.Height);
            Graphics graphics = Graphics.FromImage(bitmap);
            using (SolidBrush fundo = new SolidBrush(this.BackColor))
                graphics.FillRectangle(fundo, 0, 0, _rec.Width, _bounds.Height);

            foreach (ppLabelBaseRunTime _ppLR in _arrcomponentes)
            {
                _ppLR.draw(graphics);
            }

            // When Print is false, the band is still rendered into the bitmap but is not copied,
            // and the rectangle does not move.
            if (this.Print)
            { 
                _graphics.DrawImage( bitmap , _rec.X, _rec.Y);
                // _rec is passed by ref, so the next band starts below this one. Example: Y 100
                // and height 500 with a 40-pixel band become Y 140 and height 460.
                _rec.Y += _bounds.Height;
                _rec.Height -= _bounds.Height;
            }

            graphics.Dispose();
            graphics = null;
            bitmap.Dispose();
            bitmap = null;
                
        }


    }
}
