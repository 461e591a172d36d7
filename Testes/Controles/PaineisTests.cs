/*
 * Tests the panel controls of Componentes that show and hide another control: an accordion header,
 * a collapse control, a splitter button, and a transparent panel that paints its share of a form
 * background. Each test puts the control and the panel it drives on a Form and shows the form, so
 * start-up setup runs. Clicks are raised by passing the name "OnClick" to Eventos.Dispara.
 * Assert.Same checks which of two distinct images is shown, so the images are built with different
 * colours.
 */
using System;
using System.Drawing;
using System.Landix;
using System.Windows.Forms;
using Componentes;
using Xunit;

namespace Testes.Controles
{
    public class PaineisTests
    {
        [Fact]
        public void AccordionHeaderEscondeEMostraOControle()
        {
            using (Form form = new Form())
            {
                Panel painel = new Panel();
                // Two separate images are built, one green and one blue, so an identity check can
                // tell which one the header shows.
                Image expande = Eventos.Imagem(8, 8, Color.White, Color.Green);
                Image recolhe = Eventos.Imagem(8, 8, Color.White, Color.Blue);
                CO_AccordionHeader header = new CO_AccordionHeader();
                header.HeaderText = "Clientes";
                header.HeaderImageCollapse = recolhe;
                header.HeaderImageExpand = expande;
                header.ControlManipulated = painel;
                // The header starts collapsed, so the panel must be hidden once the form loads.
                header.ControlExpanded = false;
                form.Controls.Add(painel);
                form.Controls.Add(header);
                form.Show();

                // The start state is applied at Load: collapsed, showing the expand image.
                Label titulo = (Label)header.Controls[0];
                Assert.False(painel.Visible);
                Assert.Same(expande, titulo.Image);

                Eventos.Dispara(titulo, "OnClick", EventArgs.Empty);
                Assert.True(painel.Visible);
                Assert.True(header.ControlExpanded);
                Assert.Same(recolhe, titulo.Image);

                // A click on the second child collapses again, so toggling is not limited to the
                // title label.
                Eventos.Dispara(header.Controls[1], "OnClick", EventArgs.Empty);
                Assert.False(painel.Visible);
            }
        }

        [Fact]
        public void CollapseControlRecolheOControleAoClicar()
        {
            using (Form form = new Form())
            {
                Panel painel = new Panel();
                Image expande = Eventos.Imagem(8, 8, Color.White, Color.Green);
                Image recolhe = Eventos.Imagem(8, 8, Color.White, Color.Blue);
                CO_CollapseControl collapse = new CO_CollapseControl();
                collapse.ImageCollapse = recolhe;
                collapse.ImageExpand = expande;
                collapse.ControlManipulated = painel;
                form.Controls.Add(painel);
                form.Controls.Add(collapse);
                form.Show();
                // Refresh forces a paint before the state is read, and the state must be the same
                // before and after the first click.
                collapse.Refresh();

                // With no expanded flag set, the control starts expanded, so the panel is visible
                // and the collapse image is shown.
                Assert.True(painel.Visible);
                Assert.Same(recolhe, collapse.BackgroundImage);

                Eventos.Dispara(collapse, "OnClick", EventArgs.Empty);
                Assert.False(painel.Visible);
                Assert.Same(expande, collapse.BackgroundImage);

                // Later paints keep the state the clicks set.
                collapse.Refresh();
                Assert.False(painel.Visible);
            }
        }

        [Fact]
        public void SplitterButtonEscondeEMostraOPainel()
        {
            using (Form form = new Form())
            {
                Panel painel = new Panel();
                painel.Dock = DockStyle.Left;
                CO_SplitterButton splitter = new CO_SplitterButton();
                splitter.Dock = DockStyle.Left;
                // The images are left blank; the test follows only ImageIndex, 0 before any click.
                splitter.ButtonImageHide = new Bitmap(6, 115);
                splitter.ButtonImageShow = new Bitmap(6, 115);
                splitter.ButtonPanelHide = painel;
                form.Controls.Add(splitter);
                form.Controls.Add(painel);
                form.Show();

                Label botao = (Label)splitter.Controls[0];
                // Each click flips both the panel's visibility and the index: 0 means the panel is
                // shown, 1 means it is hidden.
                Assert.Equal(0, botao.ImageIndex);
                Eventos.Dispara(botao, "OnClick", EventArgs.Empty);
                Assert.False(painel.Visible);
                Assert.Equal(1, botao.ImageIndex);
                Eventos.Dispara(botao, "OnClick", EventArgs.Empty);
                Assert.True(painel.Visible);
                Assert.Equal(0, botao.ImageIndex);
            }
        }

        /// <summary>
        /// An empty Form subclass, used as the host form for the transparent panel test.
        /// </summary>
        class FormFundo : Form
        {
        }

        [Fact]
        public void PanelTransparentePintaSuaParteDoFundo()
        {
            using (FormFundo form = new FormFundo())
            {
                form.Size = new Size(200, 200);
                PanelTransparente painel = new PanelTransparente();
                // The panel covers x 100 to 150 and y 0 to 50 of a form about 200 wide.
                painel.SetBounds(100, 0, 50, 50);
                form.Controls.Add(painel);
                // Left half of the picture green, right half blue, at twice the form's size.
                Bitmap fundo = new Bitmap(400, 400);
                using (Graphics g = Graphics.FromImage(fundo))
                {
                    g.FillRectangle(Brushes.Lime, 0, 0, 200, 400);
                    g.FillRectangle(Brushes.Blue, 200, 0, 200, 400);
                }
                form.Show();

                PanelTransparente.Configura(form, fundo);
                // The colours only come out as asserted if the 400-wide picture is stretched over
                // the form. At Left 100, panel pixel 25 sits near form x 125, which maps past the
                // picture's 200 midpoint into blue. At Left 20 it sits near x 45, inside the green
                // half.
                Assert.Equal(Color.Blue.ToArgb(), Eventos.Desenha(painel).GetPixel(25, 25).ToArgb());

                painel.Left = 20;
                Assert.Equal(Color.Lime.ToArgb(), Eventos.Desenha(painel).GetPixel(25, 25).ToArgb());
            }
        }
    }
}
