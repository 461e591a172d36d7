using System.Drawing;
using System.Landix;
using Xunit;

namespace Testes.Controles
{
    public class DesenhoTests
    {
        [Fact]
        public void GradientFillPreencheNasDuasDirecoes()
        {
            Bitmap bmp = new Bitmap(100, 100);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                Assert.True(Ldx_GradientFill.Fill(g, new Rectangle(0, 0, 100, 50), Color.Red, Color.Blue, Ldx_GradientFill.FillDirection.LeftToRight));
                Assert.True(Ldx_GradientFill.Fill(g, new Rectangle(0, 50, 100, 50), Color.Black, Color.White, Ldx_GradientFill.FillDirection.TopToBottom));
            }
            // Left to right: red at the left edge, blue at the right, the same down each column.
            Assert.True(bmp.GetPixel(0, 10).R > 240 && bmp.GetPixel(0, 10).B < 15);
            Assert.True(bmp.GetPixel(99, 10).B > 240 && bmp.GetPixel(99, 10).R < 15);
            Assert.Equal(bmp.GetPixel(50, 0), bmp.GetPixel(50, 49));
            Assert.InRange(bmp.GetPixel(50, 25).R, 100, 155);
            // Top to bottom: black at the top, white at the bottom, the same along each row.
            Assert.True(bmp.GetPixel(10, 50).GetBrightness() < 0.05);
            Assert.True(bmp.GetPixel(10, 99).GetBrightness() > 0.95);
            Assert.Equal(bmp.GetPixel(0, 75), bmp.GetPixel(99, 75));
        }

        [Fact]
        public void Drawing2DPreencheEDesenhaPizzaEArco()
        {
            Ldx_Drawing2D d = new Ldx_Drawing2D();
            Rectangle r = new Rectangle(0, 0, 100, 100);
            Bitmap fatia = new Bitmap(101, 101);
            Bitmap pizza = new Bitmap(101, 101);
            Bitmap arco = new Bitmap(101, 101);
            using (Graphics g = Graphics.FromImage(fatia))
                d.FillPie(g, new SolidBrush(Color.Red), r, 0, 90);
            using (Graphics g = Graphics.FromImage(pizza))
                d.DrawPie(g, Pens.Red, r, 0, 90);
            using (Graphics g = Graphics.FromImage(arco))
                d.DrawArc(g, Pens.Red, r, 0, 90);

            // Angles grow clockwise from the x-axis: 0 to 90 degrees is the lower right quarter.
            Assert.Equal(255, fatia.GetPixel(70, 70).R);
            Assert.Equal(0, fatia.GetPixel(30, 70).A);
            Assert.Equal(0, fatia.GetPixel(70, 30).A);

            // The pie has its two radii and the arc; the arc alone has no radii.
            Assert.True(Marcado(pizza, 75, 50) && Marcado(pizza, 50, 75) && Marcado(pizza, 85, 85));
            Assert.True(Marcado(arco, 85, 85));
            Assert.False(Marcado(arco, 75, 50) || Marcado(arco, 50, 75));
        }

        // Any pixel drawn within one pixel of (x, y).
        static bool Marcado(Bitmap bmp, int x, int y)
        {
            for (int i = x - 1; i <= x + 1; i++)
                for (int j = y - 1; j <= y + 1; j++)
                    if (bmp.GetPixel(i, j).A > 0)
                        return true;
            return false;
        }
    }
}
