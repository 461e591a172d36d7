/*
 * Fills a rectangle with a two-color gradient through Win32Helper.GradientFill. The start color
 * goes on the top-left vertex and the end color on the bottom-right, one rectangle joins vertices
 * 0 and 1, and the FillDirection value is passed straight in as the mode.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

namespace System.Landix
{
    public class Ldx_GradientFill
    {
        public enum FillDirection
        {
            LeftToRight = 0,
            TopToBottom
        }

        public static bool Fill(Graphics gr, Rectangle rc, Color startColor, Color endColor,
        Ldx_GradientFill.FillDirection fillDir)
        {
            Win32Helper.TRIVERTEX[] tvrx = new Win32Helper.TRIVERTEX[2];
            tvrx[0] = new Win32Helper.TRIVERTEX(rc.X, rc.Y, startColor);
            tvrx[1] = new Win32Helper.TRIVERTEX(rc.Right, rc.Bottom, endColor);

            Win32Helper.GRADIENT_RECT[] gRect = new Win32Helper.GRADIENT_RECT[1]{ new Win32Helper.GRADIENT_RECT(0, 1) };
            return Win32Helper.GradientFill(gr, tvrx, (uint)tvrx.Length, gRect, (uint)gRect.Length, (uint)fillDir);
        }
    }
}
