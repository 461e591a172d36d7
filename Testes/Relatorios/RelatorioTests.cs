/*
 * Tests the report engine by building each report in memory and reading back the pages it lays
 * out. Tabela fills an ITENS DataTable, Banda sizes a band and places its labels, and Relatorio
 * attaches the data and bands, then asserts that ShowReport builds the pages. Paginas and Rotulos
 * turn the built pages back into label texts and label objects, reading non-public properties
 * through Interno, so each test compares a page as a list of strings. The go-to and search dialogs
 * are modal, so ComDialogo drives them from a timer while the report's call blocks, and Clica
 * presses their buttons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Landix;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Testes.Relatorios
{
    public class RelatorioTests
    {
        // ---- montagem: tabela, bandas e rótulos como o designer os deixaria ----

        private static DataTable Tabela(params object[][] linhas)
        {
            // The four columns are fixed, so every row passed in must hold group, subgroup, name
            // and a decimal value in that order.
            DataTable t = new DataTable("ITENS");
            t.Columns.Add("GRUPO", typeof(string));
            t.Columns.Add("SUB", typeof(string));
            t.Columns.Add("NOME", typeof(string));
            t.Columns.Add("VALOR", typeof(decimal));
            foreach (object[] l in linhas) t.Rows.Add(l);
            return t;
        }

        private static DataTable Numerada(int n)
        {
            // Every row is in group A and subgroup x, named n1 to nN, with a value equal to its
            // row number; for example, n = 7 gives values 1..7, so a sum footer reads 28.
            return Tabela(Enumerable.Range(1, n).Select(i => new object[] { "A", "x", "n" + i, (decimal)i }).ToArray());
        }

        private static T Banda<T>(T banda, int altura, params ppLabelBase[] rotulos) where T : ppBandBase
        {
            // Every band spans the report's full width of 300; the height given here is what the
            // page-fitting arithmetic in the tests adds up.
            banda.SetBounds(0, 0, 300, altura);
            int x = 0;
            foreach (ppLabelBase r in rotulos)
            {
                // Labels sit side by side from the left, 50 wide and as tall as the band, in the
                // order given, so Paginas lists their texts in that same order.
                r.SetBounds(x, 0, 50, altura);
                x += 50;
                banda.Controls.Add(r);
            }
            return banda;
        }

        private static ppLabelBase Texto(string s) { return new ppLabelBase { Text = s }; }
        private static ppDBLabel Campo(string f) { return new ppDBLabel { Field = f }; }
        private static ppDBCalc Calc(DcCalc tipo, bool grupo = false)
        {
            // Every calculation reads VALOR; grupo sets CalculaGrupo, which on a group header
            // makes the value cover the whole group before its rows print.
            return new ppDBCalc { Field = "VALOR", TipoCalculo = tipo, CalculaGrupo = grupo };
        }

        private static ppReport Relatorio(int altura, DataTable t, params ppBandBase[] bandas)
        {
            ppReport r = new ppReport();
            // The report's height is the page height that the bands must fit into.
            r.SetBounds(0, 0, 300, altura);
            r.DataSource = new Fenvivik_DbDataTable(t);
            foreach (ppBandBase b in bandas) r.Controls.Add(b);
            // Every caller needs built pages, so a failed layout fails the test here rather than
            // in the asserts that follow.
            Assert.True(r.ShowReport());
            return r;
        }

        private static object Interno(object o, string nome)
        {
            // Reads a non-public instance property; if the name is wrong, GetProperty returns null
            // and the call throws, failing the test.
            return o.GetType().GetProperty(nome, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(o, null);
        }

        // Cada página como a lista das suas bandas; cada banda como os textos dos rótulos unidos por "|".
        private static List<List<string>> Paginas(ppReport r)
        {
            List<List<string>> paginas = new List<List<string>>();
            foreach (TPage p in r.Pages.Items)
            {
                List<string> bandas = new List<string>();
                foreach (Band b in p.Items)
                    bandas.Add(string.Join("|", b.BandBase.Componentes.Cast<ppLabelBaseRunTime>().Select(l => (string)Interno(l, "Text"))));
                paginas.Add(bandas);
            }
            return paginas;
        }

        private static List<ppLabelBaseRunTime> Rotulos(ppReport r, int pagina)
        {
            List<ppLabelBaseRunTime> l = new List<ppLabelBaseRunTime>();
            // pagina is zero-based, like Pages.Position.
            foreach (Band b in r.Pages.Items[pagina].Items) l.AddRange(b.BandBase.Componentes.Cast<ppLabelBaseRunTime>());
            return l;
        }

        // Título 20, cabeçalho 20 (repetido), detalhe 20 e rodapé 20 numa página de 100: 3 páginas.
        private static ppReport Simples(int altura = 100)
        {
            // The detail's count calc prints the running row number, and the footer's sum over
            // rows 1..7 is 28.
            return Relatorio(altura, Numerada(7),
                Banda(new ppBandTitulo { BackColor = Color.Red }, 20, Texto("TITULO")),
                Banda(new ppBandCabecalho { ImprimeNovaPagina = true, BackColor = Color.Blue }, 20, Texto("CAB")),
                Banda(new ppBandDetalhe(), 20, Campo("NOME"), Calc(DcCalc.dcCount)), // nº da linha
                Banda(new ppBandRodape(), 20, Calc(DcCalc.dcSum)));
        }

        // Roda o diálogo modal que a ação abre (pelo nome, ou pelo título de uma caixa de mensagem)
        // e o conduz de um timer.
        private static void ComDialogo(string nome, Action<Form> conduz, Action abre)
        {
            // An assertion thrown inside the timer handler would come out of the dialog's message
            // loop, so it is held here and rethrown after abre returns.
            Exception erro = null;
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += delegate
            {
                // This runs every 50 ms while abre's modal loop pumps messages; the report's own
                // dialogs match by Name, message boxes by Text, and only a visible form counts.
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => (x.Name == nome || x.Text == nome) && x.Visible);
                if (f == null) return;
                // The timer is stopped before conduz runs, so no later tick drives the same form
                // again; nested ComDialogo calls start timers of their own.
                timer.Stop();
                // Closing in finally ends the modal loop even when conduz fails, so abre returns
                // instead of hanging; conduz may already have closed the form.
                try { conduz(f); } catch (Exception e) { erro = e; } finally { if (!f.IsDisposed) f.Close(); }
            };
            timer.Start();
            abre();
            // If abre returns without a matching form ever showing, conduz never runs and nothing
            // is checked.
            timer.Dispose();
            if (erro != null) throw erro;
        }

        private static void Clica(Control botao)
        {
            // Calls the protected Control.OnClick through reflection, which raises the Click
            // handlers of any control.
            typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(botao, new object[] { EventArgs.Empty });
        }

        // ---- os trabalhos ----

        [Fact]
        public void MontaAsPaginasComTituloCabecalhoDetalhesERodape()
        {
            List<List<string>> p = Paginas(Simples());

            // Page 1 holds title 20 + header 20 + three details 60 = 100; page 2 holds the
            // repeated header 20 + four details 80 = 100; the 20-high footer then has no room.
            Assert.Equal(3, p.Count);
            Assert.Equal(new[] { "TITULO", "CAB", "n1|1", "n2|2", "n3|3" }, p[0]);
            Assert.Equal(new[] { "CAB", "n4|4", "n5|5", "n6|6", "n7|7" }, p[1]);
            // o rodapé que não cabe vai sozinho para a página seguinte, sem novo cabeçalho.
            Assert.Equal(new[] { "28" }, p[2]);
        }

        [Fact]
        public void DoisGruposMostramSubtotaisETotais()
        {
            // Thirty rows: groups A and B, each with subgroups x, y and z of five rows; values are
            // i in A and 10·i in B.
            List<object[]> linhas = new List<object[]>();
            foreach (string g in new[] { "A", "B" })
                foreach (string s in new[] { "x", "y", "z" })
                    for (int i = 1; i <= 5; i++)
                        linhas.Add(new object[] { g, s, g + s + i, (decimal)(i * (g == "A" ? 1 : 10)) });

            // The footers are created first because each group band names its footer through
            // PPGrupoRodape.
            ppBandGrupoRodape rodapeG = new ppBandGrupoRodape(), rodapeS = new ppBandGrupoRodape();
            ppBandGrupo grupo = Banda(new ppBandGrupo { Field = "GRUPO", PPGrupoRodape = rodapeG }, 20, Campo("GRUPO"), Calc(DcCalc.dcSum, true));
            // PPGrupo nests SUB inside GRUPO; sub is added to the report before grupo, yet the
            // expected order still puts the outer header first.
            ppBandGrupo sub = Banda(new ppBandGrupo { Field = "SUB", PPGrupo = grupo, PPGrupoRodape = rodapeS }, 20, Campo("SUB"));
            ppReport r = Relatorio(200, Tabela(linhas.ToArray()),
                sub, grupo,
                Banda(new ppBandDetalhe(), 20, Campo("NOME")),
                Banda(rodapeS, 20, Texto("sub"), Calc(DcCalc.dcSum)),
                Banda(rodapeG, 20, Texto("grupo"), Calc(DcCalc.dcSum)),
                Banda(new ppBandRodape(), 20, Texto("total"), Calc(DcCalc.dcSum), Calc(DcCalc.dcCount)));

            List<string> esperado = new List<string>();
            foreach (string g in new[] { "A", "B" })
            {
                int f = g == "A" ? 1 : 10;
                // The group header sums the whole group ahead of its rows: 15 for each of three
                // subgroups gives 45 in A and 450 in B.
                esperado.Add(g + "|" + 45 * f);
                foreach (string s in new[] { "x", "y", "z" })
                {
                    esperado.Add(s);
                    for (int i = 1; i <= 5; i++) esperado.Add(g + s + i);
                    esperado.Add("sub|" + 15 * f);
                }
                esperado.Add("grupo|" + 45 * f);
            }
            // The grand total is 45 + 450 = 495, over 30 rows.
            esperado.Add("total|495|30");

            List<List<string>> p = Paginas(r);
            Assert.Equal(esperado, p.SelectMany(x => x).ToList());
            // The 47 bands, each 20 high, fit at most ten to a 200-high page, so they need five
            // pages.
            Assert.Equal(5, p.Count);
            Assert.All(p, x => Assert.True(x.Count <= 10));
        }

        [Fact]
        public void DBLabelFormataEAjustaAAlturaAoTexto()
        {
            ppDBLabel nome = Campo("NOME");
            nome.Ajustar = true;
            // DisplayFormat "000" pads 7 to "007" and 12 to "012".
            ppDBLabel valor = new ppDBLabel { Field = "VALOR", DisplayFormat = "000", Ajustar = true };
            // AlturaDinamica lets each detail band take the height of its wrapped labels instead
            // of the 20 it was given.
            ppBandDetalhe det = Banda(new ppBandDetalhe { AlturaDinamica = true }, 20, valor, nome);
            ppReport r = Relatorio(500,
                Tabela(new object[] { "A", "x", "curto", 7m }, new object[] { "A", "x", string.Join(" ", Enumerable.Repeat("palavra", 12)), 12m }),
                det);

            List<Band> bandas = r.Pages.Items[0].Items.Cast<Band>().ToList();
            // valor was added first, so its text is the first field of each band.
            Assert.Equal("007", Paginas(r)[0][0].Split('|')[0]);
            Assert.Equal("012", Paginas(r)[0][1].Split('|')[0]);
            // Band height is not public on BandBase, so it is read through Interno.
            int curta = (int)Interno(bandas[0].BandBase, "Height"), longa = (int)Interno(bandas[1].BandBase, "Height");
            Assert.True(curta > 0 && curta < 20, "uma linha: " + curta);
            // Twelve words in a 50-wide label wrap onto several lines, so the long row's band is
            // more than three times the height of the one-line band.
            Assert.True(longa > 3 * curta, "texto quebrado em linhas: " + longa);
        }

        [Fact]
        public void PreviewPintaAPaginaAtualEMove()
        {
            ppReport r = Simples();
            TPages p = r.Pages;
            // OnPaint is invoked through reflection onto a 300×100 bitmap, and pixel (299, 1) is
            // sampled: it lies on the right edge, past the 50-wide labels, so it shows the
            // BackColor of the band at the top of the current page.
            Func<Color> pinta = () =>
            {
                using (Bitmap bmp = new Bitmap(300, 100))
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    typeof(ppReport).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(r, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 300, 100)) });
                    return bmp.GetPixel(299, 1);
                }
            };

            Assert.Equal(Color.Red.ToArgb(), pinta().ToArgb());  // título no alto da 1ª página
            // At the first page, Prior returns false; the Next that follows lands on Position 1,
            // so the position stayed at 0.
            Assert.False(p.Prior());
            Assert.True(p.Next());
            Assert.Equal(1, p.Position);
            Assert.Equal(Color.Blue.ToArgb(), pinta().ToArgb()); // cabeçalho no alto da 2ª
            Assert.True(p.Last());
            Assert.Equal(2, p.Position);
            // At the last page, Next returns false.
            Assert.False(p.Next());
            Assert.True(p.Prior());
            Assert.True(p.First());
            Assert.Equal(0, p.Position);
        }

        [Fact]
        public void IrParaMostraAPaginaPedida()
        {
            ppReport r = Simples();
            ComDialogo("Fo_IrPara", f =>
            {
                // The dialog shows the current page counting from 1, and the page count; asking
                // for page 3 sets the zero-based Position to 2.
                Assert.Equal("1", f.Controls["txt_pos"].Text);
                Assert.Equal("3", f.Controls["lbl_max"].Text);
                f.Controls["txt_pos"].Text = "3";
                Clica(f.Controls["btn_ir"]);
            }, r.IrPara);

            Assert.Equal(2, r.Pages.Position);
        }

        [Fact]
        public void BuscaMarcaOsTextosEPercorreAsPaginas()
        {
            ppReport r = Simples();
            List<int> posicoes = new List<int>();
            List<string> marcados = null;
            ComDialogo("Fo_Busca", f =>
            {
                // "2" first matches on page 0, in band n2 (the name and its row count 2); Next
                // skips page 1, where no text holds a 2, and goes to the footer 28 on page 2.
                f.Controls["txt_busca"].Text = "2";
                Clica(f.Controls["btn_busca"]);
                posicoes.Add(r.Pages.Position);
                // The marks are read right after the first match, before btn_next moves the search
                // on.
                marcados = Rotulos(r, 0).Where(l => (bool)Interno(l, "Select")).Select(l => (string)Interno(l, "Text")).ToList();
                Clica(f.Controls["btn_next"]);
                posicoes.Add(r.Pages.Position);
                Clica(f.Controls["btn_close"]);
            }, r.Find);

            Assert.Equal(new[] { 0, 2 }, posicoes);
            Assert.Equal(new[] { "n2", "2" }, marcados);
            // fechar a busca desfaz as marcas.
            Assert.DoesNotContain(Rotulos(r, 2), l => (bool)Interno(l, "Select"));
        }

        [Fact]
        public void IrParaEBuscaSaoDescartadasAoFechar()
        {
            ppReport r = Simples();
            List<Form> caixas = new List<Form>();
            int alertas = 0;
            ComDialogo("Fo_IrPara", f =>
            {
                caixas.Add(f);
                // Page 9 does not exist and "zzz" is not found, so each raises an Alerta box,
                // which a nested ComDialogo answers before a valid value is entered.
                f.Controls["txt_pos"].Text = "9";
                ComDialogo("Alerta", a => alertas++, () => Clica(f.Controls["btn_ir"])); // "Página inexistente!"
                f.Controls["txt_pos"].Text = "3";
                Clica(f.Controls["btn_ir"]);
            }, r.IrPara);
            ComDialogo("Fo_Busca", f =>
            {
                caixas.Add(f);
                f.Controls["txt_busca"].Text = "zzz";
                ComDialogo("Alerta", a => alertas++, () => Clica(f.Controls["btn_busca"])); // "Texto não encontrado!"
                f.Controls["txt_busca"].Text = "2";
                Clica(f.Controls["btn_busca"]);
                Clica(f.Controls["btn_close"]);
            }, r.Find);
            // Left to the finalizer, a box's Form.Dispose could kill the process under Mono.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Assert.Equal(2, caixas.Count);
            Assert.Equal(2, alertas);
            // Each dialog must end disposed, not merely hidden, after it is closed.
            Assert.All(caixas, c => Assert.True(c.IsDisposed));
        }

        [Fact]
        public void DestroiEReconstroiComOsMesmosTotais()
        {
            ppReport r = Simples();
            List<List<string>> antes = Paginas(r);
            // DestroyPaginasReport drops the built pages, leaving Pages null.
            r.DestroyPaginasReport();
            Assert.Null(r.Pages);

            Assert.True(r.ShowReport());
            // The rebuild must start its calculations over: the footer still reads 28 and the
            // counts restart at 1, not accumulated from the first run.
            Assert.Equal(antes, Paginas(r));
        }

        [Fact]
        public void BandaMaiorQueAPaginaNaoMontaNemPinta()
        {
            // o título não cabe na 1ª página; o detalhe não caberia em página nenhuma.
            foreach (ppBandBase banda in new ppBandBase[] { new ppBandTitulo(), new ppBandDetalhe() })
            {
                ppReport r = new ppReport();
                // A 120-high band on a 100-high page.
                r.SetBounds(0, 0, 300, 100);
                r.DataSource = new Fenvivik_DbDataTable(Numerada(2));
                r.Controls.Add(Banda(banda, 120, Texto("X")));
                bool montou = true;
                // ShowReport shows an "Erro..." box, which ComDialogo closes, and returns false.
                ComDialogo("Erro...", f => { }, () => montou = r.ShowReport());
                Assert.False(montou);
                Assert.Null(r.Pages);
                // With Pages null, painting must not throw: an exception would come out of Invoke
                // as a TargetInvocationException and fail the test.
                using (Bitmap bmp = new Bitmap(300, 100))
                using (Graphics g = Graphics.FromImage(bmp))
                    typeof(ppReport).GetMethod("OnPaint", BindingFlags.Instance | BindingFlags.NonPublic)
                        .Invoke(r, new object[] { new PaintEventArgs(g, new Rectangle(0, 0, 300, 100)) });
            }
        }

        // ---- as regras em que o relatório se apoia ----

        [Fact]
        public void CadaTipoDeCalculoNoGrupoENoRodapeDoGrupo()
        {
            ppBandGrupoRodape rodape = Banda(new ppBandGrupoRodape(), 20,
                Calc(DcCalc.dcCount), Calc(DcCalc.dcSum), Calc(DcCalc.dcMax), Calc(DcCalc.dcMin));
            // Group A holds 5, 3, 8: count 3, sum 16, max 8, min 3. Group B holds −2 and −7: count
            // 2, sum −9, max −2, min −7, so Max on negative values reads −2, not 0. With no detail
            // band, each group prints only its header and footer.
            ppReport r = Relatorio(500, Tabela(
                    new object[] { "A", "x", "a", 5m }, new object[] { "A", "x", "b", 3m }, new object[] { "A", "x", "c", 8m },
                    new object[] { "B", "x", "d", -2m }, new object[] { "B", "x", "e", -7m }),
                Banda(new ppBandGrupo { Field = "GRUPO", PPGrupoRodape = rodape }, 20,
                    Calc(DcCalc.dcCount, true), Calc(DcCalc.dcSum, true), Calc(DcCalc.dcMax, true), Calc(DcCalc.dcMin, true)),
                rodape);

            // cabeçalho: calculado sobre o grupo inteiro; rodapé: acumulado registro a registro.
            Assert.Equal(new[] { "3|16|8|3", "3|16|8|3", "2|-9|-2|-7", "2|-9|-2|-7" }, Paginas(r)[0]);
        }

        [Fact]
        public void CalculoNoGrupoPorDataOuDecimalEmQualquerCultura()
        {
            // The thread culture is changed and restored in finally, so later tests on this thread
            // keep their culture.
            CultureInfo cultura = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");   // decimais com vírgula
            try
            {
                DataTable t = new DataTable("ITENS");
                t.Columns.Add("DATA", typeof(DateTime));
                t.Columns.Add("PRECO", typeof(decimal));
                t.Columns.Add("VALOR", typeof(decimal));
                // The first two rows share DATA and PRECO and the third differs in both, so
                // grouping on either column gives sums 2 + 3 = 5 and 7.
                t.Rows.Add(new DateTime(2024, 1, 31), 1.5m, 2m);
                t.Rows.Add(new DateTime(2024, 1, 31), 1.5m, 3m);
                t.Rows.Add(new DateTime(2024, 2, 1, 10, 30, 0), 2.25m, 7m);
                foreach (string campo in new[] { "DATA", "PRECO" })
                {
                    ppReport r = Relatorio(500, t, Banda(new ppBandGrupo { Field = campo }, 20, Calc(DcCalc.dcSum, true)));
                    Assert.Equal(new[] { "5", "7" }, Paginas(r)[0]);
                }
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = cultura;
            }
        }

        [Fact]
        public void MudancaDoGrupoExternoReabreOInterno()
        {
            ppBandGrupo grupo = Banda(new ppBandGrupo { Field = "GRUPO" }, 20, Campo("GRUPO"));
            ppReport r = Relatorio(500, Tabela(
                    new object[] { "A", "x", "a", 1m }, new object[] { "A", "x", "b", 1m }, new object[] { "B", "x", "c", 1m }),
                grupo,
                Banda(new ppBandGrupo { Field = "SUB", PPGrupo = grupo }, 20, Campo("SUB")),
                Banda(new ppBandDetalhe(), 20, Campo("NOME")));

            // SUB is x in both groups, yet its header prints again after GRUPO changes to B.
            Assert.Equal(new[] { "A", "x", "a", "b", "B", "x", "c" }, Paginas(r)[0]);
        }

        [Fact]
        public void RodapeDoGrupoNaoDuplicaQuandoODetalheQuebraAPagina()
        {
            // página de 60: o detalhe (15) não cabe logo depois do cabeçalho do grupo, no 1º
            // registro (título 30 + grupo 20) e no 1º do grupo B (15+15+10+20).
            ppBandGrupoRodape rodape = Banda(new ppBandGrupoRodape(), 10, Calc(DcCalc.dcCount));
            ppReport r = Relatorio(60, Tabela(
                    new object[] { "A", "x", "a1", 1m }, new object[] { "A", "x", "a2", 1m },
                    new object[] { "B", "x", "b1", 1m }, new object[] { "B", "x", "b2", 1m }),
                Banda(new ppBandTitulo(), 30, Texto("T")),
                Banda(new ppBandGrupo { Field = "GRUPO", PPGrupoRodape = rodape }, 20, Campo("GRUPO")),
                Banda(new ppBandDetalhe(), 15, Campo("NOME")),
                rodape);

            // A's footer, with count 2, prints once, after a2 on page 2. B's header stays at the
            // end of page 2, and its rows and footer move to page 3.
            List<List<string>> p = Paginas(r);
            Assert.Equal(new[] { "T", "A" }, p[0]);
            Assert.Equal(new[] { "a1", "a2", "2", "B" }, p[1]);
            Assert.Equal(new[] { "b1", "b2", "2" }, p[2]);
        }
    }
}
