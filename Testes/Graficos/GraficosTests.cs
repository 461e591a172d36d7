/*
 * Checks ChartControl drawings by their pixels. Each test builds the two-series sales chart
 * through Desenho.Vendas, changes chart, legend, title, axis or grid settings, draws into a bitmap
 * with Desenha and measures where distinct colours land. Caixa gives the bounding box of a colour,
 * Conta counts its pixels, and Texto finds text by drawing twice in two colours. The assertions
 * therefore test positions, proportions and presence rather than exact images. Several tests hide
 * the legend so that its swatches do not add to the figure colours being counted.
 */
using System;
using System.Drawing;
using System.Landix;
using System.Windows.Forms;
using Xunit;
using static Testes.Graficos.Desenho;

namespace Testes.Graficos
{
    public class GraficosTests
    {
        [Fact]
        public void Barras_LadoALadoNaCorDaSerieOuDoValor()
        {
            ChartControl c = Vendas(ChartTypes.Bar);
            // With Serie_Label each bar takes its series colour and no value colour is used.
            c.Chart.Legend.Visible = false;
            c.Chart.Legend.Style = Style.Serie_Label;
            Bitmap b = Desenha(c);
            Rectangle norte = Caixa(b, Color.SeaGreen), sul = Caixa(b, Color.RoyalBlue);
            // Within each month Norte's bar is drawn left of Sul's, so its box starts further
            // left.
            Assert.True(norte.Left < sul.Left);
            Assert.True(sul.Top < norte.Top);          // Sul holds the highest value, 50
            Assert.Equal(0, Conta(b, Color.Orange));

            c.Chart.Legend.Style = Style.Serie_Value;   // each bar in its value's colour
            b = Desenha(c);
            // With Serie_Value no bar uses a series colour; each of the six values must fill more
            // than 100 pixels, with its name as failure message.
            Assert.Equal(0, Conta(b, Color.SeaGreen));
            foreach (Color cor in new[] { Color.Orange, Color.Gold, Color.Purple, Color.Cyan, Color.Magenta, Color.Brown })
                Assert.True(Conta(b, cor) > 100, cor.Name);
        }

        [Fact]
        public void Linhas_UmaPorSerieDaPrimeiraAUltimaCategoria()
        {
            ChartControl c = Vendas(ChartTypes.Line);
            c.Chart.Legend.Visible = false;
            Bitmap b = Desenha(c);
            Rectangle norte = Caixa(b, Color.SeaGreen), sul = Caixa(b, Color.RoyalBlue);
            // MajorTickValues holds tick positions in pixels, compared with the boxes within one
            // pixel.
            float[] x = c.Chart.XAxis.MajorTickValues;
            Assert.Equal(3, x.Length);                  // a line chart puts its points on the ticks
            // Norte's line must run from the first tick (Jan) to the last (Mar), so its box spans
            // those x positions.
            Assert.InRange(norte.Left, (int)x[0] - 1, (int)x[0] + 1);
            Assert.InRange(norte.Right - 1, (int)x[2] - 1, (int)x[2] + 1);
            Assert.True(sul.Top < norte.Top);
        }

        [Fact]
        public void Pizza_SoAPrimeiraSerieEmFatiasProporcionais()
        {
            ChartControl c = Vendas(ChartTypes.Pie);
            c.Chart.Legend.Visible = false;
            Bitmap b = Desenha(c);
            // Only the first series is drawn, so Sul's value colours Cyan and Magenta are absent;
            // the ratio ranges allow for antialiased slice edges.
            int jan = Conta(b, Color.Orange), fev = Conta(b, Color.Gold), mar = Conta(b, Color.Purple);
            Assert.Equal(0, Conta(b, Color.Cyan) + Conta(b, Color.Magenta));
            Assert.InRange((double)jan / fev, 3.5, 4.5);  // 40 : 10
            Assert.InRange((double)mar / fev, 2.5, 3.5);  // 30 : 10
            Assert.Null(c.Chart.XAxis.MajorTickValues);   // no axes on a pie
        }

        [Fact]
        public void Tipos_RedesenhadosSoComAsFigurasNovas()
        {
            // the same renderer drawn again, smaller and in other colours: no figure of the first drawing
            foreach (ChartTypes tipo in new[] { ChartTypes.Bar, ChartTypes.Line, ChartTypes.Pie })
            {
                ChartControl c = Vendas(tipo);
                c.Chart.Legend.Visible = false;
                c.Chart.Legend.Style = Style.Serie_Label;
                // A separate renderer of the chosen type, bound to c.Chart, is drawn twice: 400
                // wide, then 200 wide after every Norte colour becomes Crimson.
                ChartType t = tipo == ChartTypes.Bar ? new ChartTypeBar(c.Chart) : tipo == ChartTypes.Line ? (ChartType)new ChartTypeLine(c.Chart) : new ChartTypePie(c.Chart);
                Func<int, Bitmap> desenha = largura =>
                {
                    Bitmap bmp = new Bitmap(400, 300);
                    // The area keeps a 4:3 shape inside the 400 × 300 bitmap: 200 wide gives 150
                    // high.
                    Rectangle r = new Rectangle(0, 0, largura, largura * 3 / 4);
                    using (Graphics g = Graphics.FromImage(bmp))
                        t.Draw(bmp.Size, g, ref r);
                    return bmp;
                };
                desenha(400);
                c.Chart.Series.Items[0].Color = Color.Crimson;
                foreach (ChartValue v in c.Chart.Series.Items[0].Items)
                    v.Color = Color.Crimson;
                Bitmap b = desenha(200);
                // Crimson must appear and none of Norte's first colours, so the second Draw uses
                // the current series and value colours.
                Assert.True(Conta(b, Color.Crimson) > 0, tipo.ToString());
                Assert.Equal(0, Conta(b, Color.SeaGreen) + Conta(b, Color.Orange) + Conta(b, Color.Gold) + Conta(b, Color.Purple));
            }
        }

        [Fact]
        public void Legenda_QuatroAlinhamentosEInvisivel()
        {
            ChartControl c = Vendas(ChartTypes.Bar);
            c.Chart.Legend.BackColor = Color.Khaki;
            c.Chart.Grid.BackColor = Color.LightCyan;
            c.Chart.Titles.BackColor = Color.Wheat;
            // topo is the bottom edge of the title band (Wheat), where a top or left legend must
            // begin.
            int topo = Caixa(Desenha(c), Color.Wheat).Bottom;
            // Every AlignLegenda value is tried; the legend (Khaki) must never overlap the grid
            // (LightCyan).
            foreach (AlignLegenda a in Enum.GetValues(typeof(AlignLegenda)))
            {
                c.Chart.Legend.Align = a;
                Bitmap b = Desenha(c);
                Rectangle leg = Caixa(b, Color.Khaki);
                Assert.False(leg.IntersectsWith(Caixa(b, Color.LightCyan)), a.ToString());
                // Top and bottom legends span almost all 400 pixels, the top one right under the
                // title, the bottom one ending in the last 50 rows.
                if (a == AlignLegenda.alTop) Assert.True(leg.Top == topo && leg.Width >= 398);
                if (a == AlignLegenda.alButtom) Assert.True(leg.Bottom > 250 && leg.Width >= 398);
                // A left legend starts at x 0 under the title and stays narrower than half the
                // chart; a right one reaches the edge and starts past the middle.
                if (a == AlignLegenda.alLeft) Assert.True(leg.Left == 0 && leg.Top == topo && leg.Width < 200);
                if (a == AlignLegenda.alRight) Assert.True(leg.Right >= 398 && leg.Left > 200);
            }
            c.Chart.Legend.Visible = false;
            // A hidden legend paints no Khaki at all.
            Assert.Equal(0, Conta(Desenha(c), Color.Khaki));
        }

        [Fact]
        public void Legenda_UmaLinhaPorSerieOuPorValor()
        {
            ChartControl c = Vendas(ChartTypes.Pie);
            c.Chart.Legend.BackColor = Color.Khaki;
            c.Chart.Legend.Align = AlignLegenda.alLeft;
            c.Chart.Legend.Style = Style.Serie_Label;
            Bitmap b = Desenha(c);
            Rectangle porSerie = Caixa(b, Color.Khaki);   // a pie's legend rows: its one series
            // Norte's SeaGreen swatch lies inside the legend box, and RoyalBlue appears nowhere,
            // as the pie draws no Sul.
            Assert.True(Conta(b, Color.SeaGreen, porSerie) > 0);
            Assert.Equal(0, Conta(b, Color.RoyalBlue));

            c.Chart.Legend.Style = Style.Serie_Value;   // the pie's values: Jan, Fev, Mar
            b = Desenha(c);
            Rectangle porValor = Caixa(b, Color.Khaki);
            foreach (Color cor in new[] { Color.Orange, Color.Gold, Color.Purple })
                Assert.True(Conta(b, cor, porValor) > 0, cor.Name);
            // Three value rows make the legend about three times the one-row height, within 2
            // pixels.
            Assert.InRange(porValor.Height, 3 * porSerie.Height - 2, 3 * porSerie.Height + 2);
        }

        [Fact]
        public void Titulo_TextoFonteAlinhamentoCoresEVisivel()
        {
            ChartControl c = Vendas(ChartTypes.Bar);
            ChartTitles t = c.Chart.Titles;
            t.Text = "Vendas";
            t.BackColor = Color.Khaki;
            t.Font = new Font(FontFamily.GenericSansSerif, 8, FontStyle.Bold);
            // The band height at 8 points is kept to check that the band grows with the 20-point
            // font.
            int pequena = Caixa(Desenha(c), Color.Khaki).Height;
            t.Font = new Font(FontFamily.GenericSansSerif, 20, FontStyle.Bold);
            foreach (AlignTitle a in Enum.GetValues(typeof(AlignTitle)))
            {
                t.Align = a;
                // Texto recolours only the title text, so its box holds whatever the font
                // rendering.
                Rectangle faixa = Caixa(Desenha(c), Color.Khaki), texto = Texto(c, cor => t.ForeColor = cor);
                // For every alignment the band spans the full width from the top-left corner; only
                // the text moves: left within 20 pixels of the edge, right within 20 of 400,
                // centre within 10 of 200.
                Assert.Equal(new Rectangle(0, 0, 400, faixa.Height), faixa);
                Assert.True(faixa.Contains(texto), a.ToString());
                if (a == AlignTitle.alLeft) Assert.True(texto.Left < 20);
                if (a == AlignTitle.alRight) Assert.True(texto.Right > 380);
                if (a == AlignTitle.alCenter) Assert.InRange(texto.Left + texto.Width / 2, 190, 210);
            }
            Assert.True(Caixa(Desenha(c), Color.Khaki).Height > pequena);
            t.Visible = false;
            // A hidden title paints no band.
            Assert.Equal(0, Conta(Desenha(c), Color.Khaki));
        }

        [Fact]
        public void Eixos_TitulosRotulosEMarcas()
        {
            ChartControl c = Vendas(ChartTypes.Bar);
            c.Chart.Legend.Visible = false;
            c.Chart.Grid.BackColor = Color.LightCyan;
            ChartXAxis x = c.Chart.XAxis;
            ChartYAxis y = c.Chart.YAxis;
            x.Label = "Mes";
            y.Label = "Valor";
            // Three ticks between the Y minimum and maximum give the 5 values checked last.
            y.MajorTickCount = 3;
            Rectangle grade = Caixa(Desenha(c), Color.LightCyan);
            // Each axis text is found with Texto by recolouring just that element.
            Rectangle tituloX = Texto(c, cor => x.LabelColor = cor), rotulosX = Texto(c, cor => x.TickLabelColor = cor);
            Rectangle tituloY = Texto(c, cor => y.LabelColor = cor), rotulosY = Texto(c, cor => y.TickLabelColor = cor);
            // Below the grid come the tick labels, then the X title; to its left, from the outside
            // in, the Y title, then the tick labels.
            Assert.True(grade.Bottom < rotulosX.Top && rotulosX.Bottom <= tituloX.Top);
            Assert.True(tituloY.Right <= rotulosY.Left && rotulosY.Right < grade.Left);
            // Valor's five letters stacked one per line make the title far taller than wide.
            Assert.True(tituloY.Height > 4 * tituloY.Width);   // one letter per line
            // A bar chart's X ticks bound the categories, so three months give four ticks, where
            // the line chart puts three on its points.
            Assert.Equal(4, x.MajorTickValues.Length);          // three categories
            Assert.Equal(5, y.MajorTickValues.Length);          // three ticks between min and max
        }

        [Fact]
        public void Grade_FundoCorELinhasEmXeY()
        {
            ChartControl c = Vendas(ChartTypes.Bar);
            c.Chart.Grid.BackColor = Color.LightCyan;
            c.Chart.Grid.LineColor = Color.DarkGreen;
            c.Chart.Grid.DrawLineX = true;
            c.Chart.Grid.DrawLineY = false;
            Bitmap b = Desenha(c);
            // x on the tick between Jan and Fev, y between the two top ticks; bars stand clear of both
            int xt = (int)c.Chart.XAxis.MajorTickValues[1];
            // (xt, ym) lies on a vertical line and off any horizontal one, while (xt + 2, yt) lies
            // on a horizontal line two pixels clear of the vertical.
            int yt = (int)c.Chart.YAxis.MajorTickValues[1];
            int ym = (yt + (int)c.Chart.YAxis.MajorTickValues[0]) / 2;
            // More than 10000 LightCyan pixels show the grid background is painted.
            Assert.True(Conta(b, Color.LightCyan) > 10000);
            // DrawLineX draws the vertical lines at X ticks, so the point on xt is DarkGreen and
            // the point on yt stays background.
            Assert.True(Igual(Color.DarkGreen, b.GetPixel(xt, ym)));
            Assert.True(Igual(Color.LightCyan, b.GetPixel(xt + 2, yt)));

            c.Chart.Grid.DrawLineX = false;
            c.Chart.Grid.DrawLineY = true;
            b = Desenha(c);
            // DrawLineY swaps them: only the horizontal line at yt is drawn.
            Assert.True(Igual(Color.LightCyan, b.GetPixel(xt, ym)));
            Assert.True(Igual(Color.DarkGreen, b.GetPixel(xt + 2, yt)));
        }

        [Fact]
        public void Draw_NumBitmapComoOControleEFigurasDasSeries()
        {
            ChartControl c = Vendas(ChartTypes.Bar);
            c.Chart.BackColor = Color.Honeydew;
            Bitmap b = Desenha(c);
            // The bottom-right pixel shows that the chart background fills the whole 400 × 300
            // bitmap.
            Assert.True(Igual(Color.Honeydew, b.GetPixel(399, 299)));
            Assert.Equal(0, Conta(b, Color.Beige));       // draw paints Beige when a chart fails
            ChartSerie norte = c.Chart.Series.Items[0];
            // Norte's 40, 10, 30 give total 80, max 40, min 10; across both series the total is
            // 160, max 50 (Sul's Fev), min 10.
            Assert.Equal(new[] { 80f, 40f, 10f }, new[] { norte.TotalValue(), norte.MaxValue(), norte.MinValue() });
            ChartSeries todas = c.Chart.Series;
            Assert.Equal(new[] { 160f, 50f, 10f }, new[] { todas.TotalValue(), todas.MaxValue(), todas.MinValue() });
            // Hosted in a form, the control's own painting through DrawToBitmap must match Desenha
            // on every sampled pixel, each 7th row and 3rd column.
            using (Form f = new Form())
            {
                f.ClientSize = c.Size;
                f.Controls.Add(c);
                Bitmap pintado = new Bitmap(400, 300);
                c.DrawToBitmap(pintado, new Rectangle(0, 0, 400, 300));
                for (int y = 0; y < 300; y += 7)
                    for (int x = 0; x < 400; x += 3)
                        Assert.Equal(b.GetPixel(x, y), pintado.GetPixel(x, y));
            }
        }
    }
}
