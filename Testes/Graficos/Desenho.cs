using System.Drawing;
using System.Landix;

namespace Testes.Graficos
{
    /// <summary>
    /// A ChartControl with two series as a caller fills it, and its chart drawn into a bitmap.
    /// </summary>
    internal static class Desenho
    {
        public static ChartControl Vendas(ChartTypes tipo)
        {
            ChartControl c = new ChartControl();
            c.Size = new Size(400, 300);
            ChartSerie norte = new ChartSerie("Norte", Color.SeaGreen);
            norte.Items.Add(new ChartValue(40, Color.Orange, "Jan"));
            norte.Items.Add(new ChartValue(10, Color.Gold, "Fev"));
            norte.Items.Add(new ChartValue(30, Color.Purple, "Mar"));
            ChartSerie sul = new ChartSerie("Sul", Color.RoyalBlue);
            sul.Items.Add(new ChartValue(20, Color.Cyan, "Jan"));
            sul.Items.Add(new ChartValue(50, Color.Magenta, "Fev"));
            sul.Items.Add(new ChartValue(10, Color.Brown, "Mar"));
            c.Chart.Series.Items.Add(norte);
            c.Chart.Series.Items.Add(sul);
            c.Chart.ChartType = tipo;
            return c;
        }

        public static Bitmap Desenha(ChartControl c)
        {
            Bitmap bmp = new Bitmap(c.Width, c.Height);
            using (Graphics g = Graphics.FromImage(bmp))
                c.Chart.draw(c.Size, g);
            return bmp;
        }

        /// <summary>The smallest rectangle holding every pixel of the colour (empty when none).</summary>
        public static Rectangle Caixa(Bitmap bmp, Color cor)
        {
            return Caixa(bmp, (x, y) => bmp.GetPixel(x, y).ToArgb() == cor.ToArgb());
        }

        /// <summary>
        /// Where the text whose colour cor sets is drawn: the pixels that change when that colour
        /// does, so it holds however the machine's fonts are rendered (antialiased or not).
        /// </summary>
        public static Rectangle Texto(ChartControl c, System.Action<Color> cor)
        {
            cor(Color.Black);
            Bitmap a = Desenha(c);
            cor(Color.Red);
            Bitmap b = Desenha(c);
            return Caixa(a, (x, y) => a.GetPixel(x, y) != b.GetPixel(x, y));
        }

        private static Rectangle Caixa(Bitmap bmp, System.Func<int, int, bool> marca)
        {
            int x0 = int.MaxValue, y0 = int.MaxValue, x1 = -1, y1 = -1;
            for (int y = 0; y < bmp.Height; y++)
                for (int x = 0; x < bmp.Width; x++)
                    if (marca(x, y))
                    {
                        x0 = System.Math.Min(x0, x); y0 = System.Math.Min(y0, y);
                        x1 = System.Math.Max(x1, x); y1 = System.Math.Max(y1, y);
                    }
            return x1 < 0 ? Rectangle.Empty : Rectangle.FromLTRB(x0, y0, x1 + 1, y1 + 1);
        }

        public static int Conta(Bitmap bmp, Color cor, Rectangle area)
        {
            int n = 0;
            for (int y = area.Top; y < area.Bottom; y++)
                for (int x = area.Left; x < area.Right; x++)
                    if (bmp.GetPixel(x, y).ToArgb() == cor.ToArgb())
                        n++;
            return n;
        }

        public static int Conta(Bitmap bmp, Color cor)
        {
            return Conta(bmp, cor, new Rectangle(0, 0, bmp.Width, bmp.Height));
        }

        public static bool Igual(Color a, Color b)
        {
            return a.ToArgb() == b.ToArgb();
        }
    }
}
