using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Testes.Controles
{
    /// <summary>
    /// Raises a control's protected On* handlers (what a click or a key would do) and draws
    /// controls to bitmaps.
    /// </summary>
    static class Eventos
    {
        public static void Dispara(Control c, string metodo, EventArgs e)
        {
            MethodInfo m = c.GetType().GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null);
            m.Invoke(c, new object[] { e });
        }

        public static Bitmap Desenha(Control c)
        {
            Bitmap bmp = new Bitmap(c.Width, c.Height);
            c.DrawToBitmap(bmp, new Rectangle(0, 0, c.Width, c.Height));
            return bmp;
        }

        public static Bitmap Imagem(int largura, int altura, Color fundo, Color cor)
        {
            Bitmap bmp = new Bitmap(largura, altura);
            using (Graphics g = Graphics.FromImage(bmp))
            {
                g.Clear(cor);
                bmp.SetPixel(0, 0, fundo);
            }
            return bmp;
        }
    }
}
