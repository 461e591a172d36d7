using System;
using System.Drawing;
using System.Landix;
using System.Windows.Forms;
using Xunit;

namespace Testes.Controles
{
    public class ImageButtonTests
    {
        [Fact]
        public void DesenhaImagemETextoAlinhadosEEnterClica()
        {
            using (Form form = new Form())
            {
                ImageButton bt = new ImageButton();
                bt.Size = new Size(98, 23);
                bt.BackColor = Color.White;
                bt.Image = Eventos.Imagem(16, 16, Color.White, Color.Red);
                bt.ImageAlign = ImageButton.Align.Left;
                bt.Text = "OK";
                bt.TextAlign = ImageButton.Align.Right;
                bt.FocusEnabled = true;
                form.Controls.Add(bt);
                form.Show();
                int cliques = 0;
                bt.Click += delegate { cliques++; };

                // Image at the left (x = BorderWidth + 2), centred vertically; caption at the right.
                Bitmap bmp = Eventos.Desenha(bt);
                // The 16-pixel image on a 23-high button starts at y = (23 − 16) / 2 = 3, so it
                // covers rows 3 to 18.
                Assert.True(Vermelho(bmp.GetPixel(10, 11)));
                // Focused with FocusEnabled: the fill is FocusColor.
                Assert.True(bt.Focused);
                // (50, 3) lies between the image and the caption, so it shows only the fill.
                Assert.Equal(bt.FocusColor.ToArgb(), bmp.GetPixel(50, 3).ToArgb());
                // The right-aligned caption leaves dark pixels in columns 60 to 95 only.
                Assert.True(TemTexto(bmp, 60, 96));
                Assert.False(TemTexto(bmp, 30, 50));

                bt.ImageAlign = ImageButton.Align.Right;
                bmp = Eventos.Desenha(bt);
                // On the right, the image ends a few pixels short of 98, so it covers x = 85.
                Assert.True(Vermelho(bmp.GetPixel(85, 11)));
                Assert.False(Vermelho(bmp.GetPixel(10, 11)));

                // The click comes from KeyUp, so the KeyDown and KeyUp pair must give one click,
                // not two.
                Eventos.Dispara(bt, "OnKeyDown", new KeyEventArgs(Keys.Enter));
                Eventos.Dispara(bt, "OnKeyUp", new KeyEventArgs(Keys.Enter));
                Assert.Equal(1, cliques);
            }
        }

        [Fact]
        public void PressionadoInverteOGradienteOuUsaSelBackColor()
        {
            using (Form form = new Form())
            {
                ImageButton bt = new ImageButton();
                bt.Size = new Size(100, 24);
                bt.FillStartColor = Color.Red;
                bt.FillEndColor = Color.Blue;
                bt.FillGradiente = true;
                form.Controls.Add(bt);
                form.Show();

                Bitmap bmp = Eventos.Desenha(bt);
                Assert.True(bmp.GetPixel(5, 12).R > 200 && bmp.GetPixel(94, 12).B > 200);

                // Pressing swaps the gradient ends: blue at the left, red at the right.
                Eventos.Dispara(bt, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                bmp = Eventos.Desenha(bt);
                Assert.True(bmp.GetPixel(5, 12).B > 200 && bmp.GetPixel(94, 12).R > 200);

                // Without the gradient, the pressed button shows SelBackColor. Releasing the mouse
                // brings back the normal fill.
                bt.FillGradiente = false;
                bt.SelBackColor = Color.Lime;
                Assert.Equal(Color.Lime.ToArgb(), Eventos.Desenha(bt).GetPixel(50, 12).ToArgb());

                Eventos.Dispara(bt, "OnMouseUp", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
                Assert.NotEqual(Color.Lime.ToArgb(), Eventos.Desenha(bt).GetPixel(50, 12).ToArgb());
            }
        }

        [Fact]
        public void GradienteSobreviveALarguraZero()
        {
            ImageButton bt = new ImageButton();
            bt.FillGradiente = true;
            // A gradient brush over a zero-width rectangle throws. Passing through width 0 must
            // not break the next resize.
            bt.Size = new Size(0, 23);
            bt.Size = new Size(100, 24);
            Assert.Equal(100, bt.ClientSize.Width);
        }

        [Fact]
        public void EnterSoClicaComFocusEnabled()
        {
            ImageButton bt = new ImageButton();
            int cliques = 0;
            bt.Click += delegate { cliques++; };
            // Enter is ignored while FocusEnabled is off, and Space is ignored even with it on.
            Eventos.Dispara(bt, "OnKeyUp", new KeyEventArgs(Keys.Enter));
            bt.FocusEnabled = true;
            Eventos.Dispara(bt, "OnKeyUp", new KeyEventArgs(Keys.Space));
            Assert.Equal(0, cliques);
            Eventos.Dispara(bt, "OnKeyUp", new KeyEventArgs(Keys.Enter));
            Assert.Equal(1, cliques);
        }

        static bool Vermelho(Color c)
        {
            return c.R > 200 && c.G < 60 && c.B < 60;
        }

        static bool TemTexto(Bitmap bmp, int x0, int x1)
        {
            for (int x = x0; x < x1; x++)
                for (int y = 2; y < bmp.Height - 2; y++)
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.3)
                        return true;
            return false;
        }
    }
}
