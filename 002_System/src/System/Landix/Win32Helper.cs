using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace System.Landix
{
    /// <summary>
    /// The Windows calls the library makes (GradientFill, GetCapture, SetForegroundWindow,
    /// DrawText, SHFullScreen). Mono has none of those libraries, so each one does with
    /// WinForms/System.Drawing what the call does on Windows. SHFullScreen is a Windows CE shell
    /// call with no desktop counterpart: it is a plain stand-in.
    /// </summary>
    public static class Win32Helper
    {
        #region GradientFill

        /// <summary>
        /// A vertex of GradientFill: position and a colour of 16 bits per channel.
        /// </summary>
        public struct TRIVERTEX
        {
            public int x;
            public int y;
            public ushort Red;
            public ushort Green;
            public ushort Blue;
            public ushort Alpha;

            public TRIVERTEX(int x, int y, Color color)
            {
                this.x = x;
                this.y = y;
                Red = (ushort)(color.R << 8);
                Green = (ushort)(color.G << 8);
                Blue = (ushort)(color.B << 8);
                Alpha = (ushort)(color.A << 8);
            }

            internal Color Cor
            {
                get { return Color.FromArgb(Alpha >> 8, Red >> 8, Green >> 8, Blue >> 8); }
            }
        }

        /// <summary>
        /// A rectangle of GradientFill: the indices of its upper-left and lower-right vertices.
        /// </summary>
        public struct GRADIENT_RECT
        {
            public uint UpperLeft;
            public uint LowerRight;

            public GRADIENT_RECT(uint ul, uint lr)
            {
                UpperLeft = ul;
                LowerRight = lr;
            }
        }

        /// <summary>
        /// Fills each rectangle from the colour of its upper-left vertex to that of its lower-right
        /// one; mode 0 (GRADIENT_FILL_RECT_H) left to right, 1 (GRADIENT_FILL_RECT_V) top to bottom.
        /// </summary>
        public static bool GradientFill(Graphics gr, TRIVERTEX[] pVertex, uint dwNumVertex, GRADIENT_RECT[] pMesh, uint dwNumMesh, uint dwMode)
        {
            if (dwMode > 1)
                return false;

            for (int i = 0; i < dwNumMesh; i++)
            {
                if (pMesh[i].UpperLeft >= dwNumVertex || pMesh[i].LowerRight >= dwNumVertex)
                    return false;
                TRIVERTEX ul = pVertex[pMesh[i].UpperLeft];
                TRIVERTEX lr = pVertex[pMesh[i].LowerRight];
                Rectangle r = Rectangle.FromLTRB(ul.x, ul.y, lr.x, lr.y);
                if (r.Width <= 0 || r.Height <= 0)
                    continue;

                using (LinearGradientBrush brush = new LinearGradientBrush(r, ul.Cor, lr.Cor,
                    dwMode == 0 ? LinearGradientMode.Horizontal : LinearGradientMode.Vertical))
                {
                    // Without it the brush wraps round and the first line takes the end colour.
                    brush.WrapMode = WrapMode.TileFlipXY;
                    gr.FillRectangle(brush, r);
                }
            }
            return true;
        }

        #endregion

        #region Janelas

        /// <summary>
        /// The handle of the control that holds the mouse capture, IntPtr.Zero if none.
        /// </summary>
        public static IntPtr GetCapture()
        {
            foreach (Form form in Application.OpenForms)
            {
                Control c = ComCaptura(form);
                if (c != null)
                    return c.Handle;
            }
            return IntPtr.Zero;
        }

        static Control ComCaptura(Control pai)
        {
            if (pai.Capture)
                return pai;
            foreach (Control filho in pai.Controls)
            {
                Control c = ComCaptura(filho);
                if (c != null)
                    return c;
            }
            return null;
        }

        /// <summary>
        /// Activates the form of the window; false when the handle is no window of this process.
        /// </summary>
        public static bool SetForegroundWindow(IntPtr hWnd)
        {
            Control c = Control.FromHandle(hWnd);
            Form form = c == null ? null : (c as Form ?? c.FindForm());
            if (form == null)
                return false;
            form.Activate();
            return true;
        }

        public enum FullScreenFlags
        {
            ShowTaskBar = 0x0001,
            HideTaskBar = 0x0002,
            ShowStartIcon = 0x0010,
            HideStartIcon = 0x0020
        }

        /// <summary>
        /// Stand-in for Windows CE's aygshell SHFullScreen (task bar and start icon of the device):
        /// the desktop has neither, so it does nothing and succeeds.
        /// </summary>
        public static bool SHFullScreen(IntPtr hwndRequester, FullScreenFlags dwState)
        {
            return true;
        }

        #endregion

        #region DrawText

        /// <summary>
        /// DrawText's horizontal alignment flags.
        /// </summary>
        public enum DT
        {
            TOP = 0x0000,
            CENTER = 0x0001,
            RIGHT = 0x0002
        }

        /// <summary>
        /// The size DrawText(DT_CALCRECT | DT_WORDBREAK) gives the text in the control's font,
        /// word-wrapped at the width given.
        /// </summary>
        public static Size GetDrawTextSize(Control ctrl, string text, int width, DT format)
        {
            TextFormatFlags flags = TextFormatFlags.WordBreak;
            if (format == DT.CENTER)
                flags |= TextFormatFlags.HorizontalCenter;
            else if (format == DT.RIGHT)
                flags |= TextFormatFlags.Right;
            return TextRenderer.MeasureText(text, ctrl.Font, new Size(width, int.MaxValue), flags);
        }

        #endregion
    }
}
