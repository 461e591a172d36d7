/*
 * Checks two chart rules on small charts built in code: the Y axis labels and ZeroBase worked out
 * from the data's largest and smallest values, and the legend texts for each style, value format
 * and decimal count. Each test sets the thread culture its expected strings are written in, and
 * Dispose restores the culture captured when the test class was created.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Globalization;
using System.Landix;
using System.Linq;
using System.Threading;
using Xunit;

namespace Testes.Graficos
{
    /// <summary>
    /// The rules the charts rest on: the Y scale worked out from the data and the legend's texts.
    /// </summary>
    public class RegrasTests : IDisposable
    {
        private readonly CultureInfo cultura = Thread.CurrentThread.CurrentCulture;

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = cultura;
        }

        /// <summary>
        /// Exposes the label list that LoadLabels fills, joined by spaces so a whole scale can be
        /// compared as one string.
        /// </summary>
        private class EixoY : ChartYAxis
        {
            public EixoY(Chart c) : base(c) { }
            public string Rotulos { get { return string.Join(" ", arr_labels.ToArray()); } }
        }

        private class Legenda : ChartLegend
        {
            public Legenda(Chart c) : base(c) { }
            /// <summary>
            /// LoadItensLegenda must run first because it fills the item list; each item's Format
            /// property is read by reflection, so the test does not need the item type.
            /// </summary>
            public string Textos()
            {
                LoadItensLegenda();
                return string.Join("|", _lchartvalue.Cast<object>().Select(v => v.GetType().GetProperty("Format").GetValue(v, null)));
            }
        }

        private static Chart Grafico(ChartTypes tipo, params float[][] series)
        {
            Chart c = new Chart();
            c.ChartType = tipo;
            string[] meses = { "Jan", "Fev", "Mar" };
            foreach (float[] valores in series)
            {
                // The first series added is named Norte and every later one Sul. A NaN leaves that
                // month out, so two series can cover different months. Values map to months by
                // position, so a series can hold at most three.
                ChartSerie s = new ChartSerie(c.Series.Items.Count == 0 ? "Norte" : "Sul", Color.Red);
                for (int i = 0; i < valores.Length; i++)
                    if (!float.IsNaN(valores[i]))
                        s.Items.Add(new ChartValue(valores[i], Color.Blue, meses[i]));
                c.Series.Items.Add(s);
            }
            return c;
        }

        /// <summary>
        /// First case traced: 90 in Jan of one series and 10 in Fev of the other give seven labels
        /// from 0 to 105 in steps of 17.5 (105 / 6). Across the cases, two positive values give
        /// ZeroBase 0, mixed signs give 1 with a scale even around zero, and two negative values
        /// give 2.
        /// </summary>
        [Theory]
        [InlineData(90, 10, 5, 2, 0, "0.00 17.50 35.00 52.50 70.00 87.50 105.00")]
        [InlineData(120, 10, 5, 0, 0, "0 23 47 70 93 117 140")]
        [InlineData(100, -50, 4, 2, 1, "-133.33 -88.89 -44.44 0.00 44.44 88.89 133.33")]
        [InlineData(-10, -60, 5, 2, 2, "-70.00 -58.33 -46.67 -35.00 -23.33 -11.67 0.00")]
        public void EscalaY_DosDados(float maior, float menor, int marcas, int casas, int zeroBase, string rotulos)
        {
            Thread.CurrentThread.CurrentCulture = CultureInfo.InvariantCulture;
            Chart c = Grafico(ChartTypes.Bar, new[] { maior, float.NaN }, new[] { float.NaN, menor });
            EixoY y = new EixoY(c);
            c.YAxis = y;
            y.MajorTickCount = marcas;
            y.CasasDecimais = casas;
            y.LoadLabels();
            Assert.Equal(rotulos, y.Rotulos);
            Assert.Equal(zeroBase, y.ZeroBase);
            Assert.Equal(rotulos.Split(' ').Length, y.MajorTickCount + 2);   // an even count grows by one
        }

        /// <summary>
        /// Bar: Jan sums to 1000 + 500 = 1500 and the total is 2000, so the shares are 75, 11.725
        /// and 13.275, shown as 75%, 12% and 13%. Pie: only 1000 and 234.5 count (total 1234.5),
        /// giving 81.0% and 19.0%. Serie_Label shows each series' sum: Norte 1234.5, Sul 765.5.
        /// </summary>
        [Theory]
        [InlineData(ChartTypes.Bar, Style.Serie_Value, ValueFormat.Currency, 2, "R$ 1.500,00 Jan|R$ 234,50 Fev|R$ 265,50 Mar")]
        [InlineData(ChartTypes.Bar, Style.Serie_Value, ValueFormat.Number, 1, "1.500,0 Jan|234,5 Fev|265,5 Mar")]
        [InlineData(ChartTypes.Bar, Style.Serie_Value, ValueFormat.Percentual, 0, "75% Jan|12% Fev|13% Mar")]
        [InlineData(ChartTypes.Pie, Style.Serie_Value, ValueFormat.Percentual, 1, "81,0% Jan|19,0% Fev")]
        [InlineData(ChartTypes.Bar, Style.Serie_Label, ValueFormat.Currency, 2, "R$ 1.234,50 Norte|R$ 765,50 Sul")]
        [InlineData(ChartTypes.Pie, Style.Serie_Label, ValueFormat.Number, 2, "1.234,50 Norte")]
        public void Legenda_TextosNoFormatoECasasPedidos(ChartTypes tipo, Style estilo, ValueFormat formato, int casas, string textos)
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
            // Jan appears in both series: one row, values summed; a pie counts its first series only
            Chart c = Grafico(tipo, new[] { 1000f, 234.5f, float.NaN }, new[] { 500f, float.NaN, 265.5f });
            Legenda l = new Legenda(c);
            c.Legend = l;
            l.Style = estilo;
            l.ValueFormat = formato;
            l.CasasDecimal = casas;
            Assert.Equal(textos, l.Textos());
        }
    }
}
