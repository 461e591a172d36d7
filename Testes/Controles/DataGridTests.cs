using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Landix;
using System.Windows.Forms;
using Xunit;

namespace Testes.Controles
{
    public class DataGridTests
    {
        /// <summary>
        /// Four rows, IDs 1 to 4, with names in alphabetical order. Sorting by name descending
        /// therefore reverses the row order.
        /// </summary>
        static DataTable Clientes()
        {
            DataTable t = new DataTable("CLIENTE");
            t.Columns.Add("ID", typeof(int));
            t.Columns.Add("NOME", typeof(string));
            t.Rows.Add(1, "Ana");
            t.Rows.Add(2, "Bruno");
            t.Rows.Add(3, "Carla");
            t.Rows.Add(4, "Davi");
            return t;
        }

        [Fact]
        public void GradeNavegaLocalizaELeCampos()
        {
            // The grid sits on a shown form so it has a binding context and a current row. The
            // navigation asserts depend on both.
            using (Form form = new Form())
            {
                DataGridView dgv = new DataGridView();
                dgv.Width = 400;
                form.Controls.Add(dgv);
                form.Show();
                Fenvivik_DbDataTable tabela = new Fenvivik_DbDataTable(Clientes());
                Fenvivik_DataGrid grade = new Fenvivik_DataGrid(dgv, tabela);
                grade.AddCollumn("Código", "ID", 20);
                grade.AddCollumn("Nome", "NOME", 50, "", "", HorizontalAlignment.Left, true);
                grade.LinkDataSet();

                Assert.Equal(2, dgv.Columns.Count);
                // The width given is a percentage of the grid width: 20% of 400 is 80.
                Assert.Equal(80, dgv.Columns[0].Width);
                Assert.Equal("Carla", dgv[1, 2].FormattedValue);
                Assert.Equal(0, grade.CurrentRowIndex);

                Assert.True(grade.Last());
                Assert.Equal(3, grade.CurrentRowIndex);
                // At the last row Next returns false and the position stays at 3.
                Assert.False(grade.Next());
                Assert.True(grade.Prior());
                Assert.Equal(2, grade.CurrentRowIndex);
                Assert.Equal("Carla", grade.FieldByName("NOME").AsString);
                Assert.True(grade.First());
                Assert.Equal(0, grade.CurrentRowIndex);

                Assert.True(grade.Locate("NOME = 'Bruno'"));
                Assert.Equal(1, grade.CurrentRowIndex);
                Assert.Equal(2, grade.FieldByName("ID").AsInteger);
                Assert.False(grade.Locate("NOME = 'Zé'"));

                // Search goes to the first row that passes the filter (Bruno, index 1). SearchNext
                // moves on to the next match.
                Assert.True(grade.Search("ID > 1"));
                Assert.Equal(1, grade.CurrentRowIndex);
                Assert.True(grade.SearchNext());
                Assert.Equal(2, grade.CurrentRowIndex);
                Assert.Equal("Carla", grade.FieldByName("NOME").AsString);

                // The user moving the grid's current row moves the table with it.
                dgv.CurrentCell = dgv[0, 3];
                Assert.Equal("Davi", grade.FieldByName("NOME").AsString);
            }
        }

        [Fact]
        public void LocateComOrdemVaiALinhaAchada()
        {
            using (Form form = new Form())
            {
                DataGridView dgv = new DataGridView();
                form.Controls.Add(dgv);
                form.Show();
                Fenvivik_DataGrid grade = new Fenvivik_DataGrid(dgv, new Fenvivik_DbDataTable(Clientes()));
                grade.AddCollumn("Nome", "NOME", 50);
                grade.LinkDataSet();

                // Of the matches, the first in the order asked is the one the grid goes to.
                Assert.True(grade.Locate("ID >= 2", "NOME DESC"));
                // IDs 2 to 4 ordered by name descending put Davi first. Davi is row 3 in the grid.
                Assert.Equal(3, grade.CurrentRowIndex);
                Assert.Equal("Davi", grade.FieldByName("NOME").AsString);

                // After the grid is sorted (a click on a column header) the grid goes to the row
                // found, where it now stands.
                dgv.Sort(dgv.Columns[0], ListSortDirection.Descending);
                Assert.True(grade.Locate("NOME = 'Ana'"));
                // Ana is row 0 in the table, but after the descending sort it is the last of four
                // grid rows. CurrentRowIndex follows the grid position.
                Assert.Equal(3, grade.CurrentRowIndex);
                Assert.Equal("Ana", dgv[0, 3].Value);
                Assert.Equal("Ana", grade.FieldByName("NOME").AsString);
            }
        }

        [Fact]
        public void ColunaVisivelOuNaoComoPedida()
        {
            DataGridView dgv = new DataGridView();
            Fenvivik_DataGrid grade = new Fenvivik_DataGrid(dgv, new Fenvivik_DbDataTable(Clientes()));
            // Only the last flag differs between the two calls, and that flag decides Visible.
            grade.AddCollumn("Código", "ID", 20, true, false);
            grade.AddCollumn("Nome", "NOME", 50, true, true);
            Assert.False(dgv.Columns[0].Visible);
            Assert.True(dgv.Columns[1].Visible);
        }

        [Fact]
        public void PintorDasCelulasEMudancaDeValor()
        {
            using (Form form = new Form())
            {
                DataGridView dgv = new DataGridView();
                dgv.Size = new Size(300, 200);
                dgv.RowHeadersVisible = false;
                form.Controls.Add(dgv);
                form.Show();
                Fenvivik_DataGrid grade = new Fenvivik_DataGrid(dgv, new Fenvivik_DbDataTable(Clientes()));
                grade.AddCollumnEditBox("Nome", "NOME", 50, false, Fenvivik_Enum.DataTypes.String, "", 40, 0, HorizontalAlignment.Left);
                grade.LinkDataSet();
                // With no current cell, no selection highlight covers the row colours sampled
                // below.
                dgv.CurrentCell = null;

                // The default painter, with PaintGrid on, colours the even rows pale yellow.
                grade.PaintGrid = true;
                Bitmap bmp = Eventos.Desenha(dgv);
                Rectangle linha0 = dgv.GetCellDisplayRectangle(0, 0, false);
                Rectangle linha1 = dgv.GetCellDisplayRectangle(0, 1, false);
                // Row 0 counts as even. Pixels are taken 3 in from the top right corner so
                // gridlines are missed.
                Assert.Equal(Color.FromArgb(255, 255, 153).ToArgb(), bmp.GetPixel(linha0.Right - 3, linha0.Top + 3).ToArgb());
                Assert.Equal(dgv.DefaultCellStyle.BackColor.ToArgb(), bmp.GetPixel(linha1.Right - 3, linha1.Top + 3).ToArgb());

                // Every paint hands the cells the same copy of the font, not a new one each time.
                System.Collections.Generic.List<Font> fontes = new System.Collections.Generic.List<Font>();
                dgv.CellPainting += (o, ev) => { if (ev.RowIndex >= 0 && ev.ColumnIndex >= 0) fontes.Add(ev.CellStyle.Font); };
                Eventos.Desenha(dgv);
                Eventos.Desenha(dgv);
                // One column over four rows gives 8 cell paints in two passes. More than 4 shows
                // that both passes were counted.
                Assert.True(fontes.Count > 4);
                Assert.All(fontes, f => Assert.Same(fontes[0], f));

                int coluna = -1, linha = -1;
                grade.GridCellChangeValue += delegate(object sender, GridCellEventArgs e)
                {
                    coluna = e.ColumnIndex;
                    linha = e.RowIndex;
                };
                // A value set from code also raises GridCellChangeValue.
                dgv[0, 2].Value = "Clara";
                Assert.Equal(0, coluna);
                Assert.Equal(2, linha);
            }
        }
    }
}
