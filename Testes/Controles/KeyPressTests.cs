/*
 * Tests the key filters of Fenvivik_KeyPress on real TextBox instances: digits only, decimals with
 * or without a sign, upper and lower case, and letters without space. The constructor switches the
 * thread culture to pt-BR, so the decimal separator is a comma, and Dispose puts the saved culture
 * back. xUnit builds a new instance for each test, so every test runs under pt-BR. Caixa builds a
 * box with the caret at the end of its text. Decimal sends one key to the signed or the unsigned
 * filter and checks both ways the filter reports its answer.
 */
using System;
using System.Globalization;
using System.Landix;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace Testes.Controles
{
    public class KeyPressTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so this captures the culture in
        /// effect before the switch to pt-BR.
        /// </summary>
        private readonly CultureInfo _cultura = Thread.CurrentThread.CurrentCulture;

        public KeyPressTests()
        {
            Thread.CurrentThread.CurrentCulture = new CultureInfo("pt-BR");
        }

        public void Dispose()
        {
            Thread.CurrentThread.CurrentCulture = _cultura;
        }

        static TextBox Caixa(string texto)
        {
            TextBox txt = new TextBox();
            txt.Text = texto;
            // The caret sits at the end, so a typed key counts as appended: "12,3" plus '4' gives
            // "12,34", two decimals.
            txt.SelectionStart = texto.Length;
            return txt;
        }

        // Types one key into the box through the decimal filter; true when the key is accepted.
        static bool Decimal(TextBox txt, char tecla, int casas, bool sinal)
        {
            KeyPressEventArgs e = new KeyPressEventArgs(tecla);
            bool aceita = sinal ? Fenvivik_KeyPress.IsDoubleSinal(ref txt, ref e, casas)
                                : Fenvivik_KeyPress.IsDoubleNSinal(ref txt, ref e, casas);
            // The return value and e.Handled must always be opposites: true exactly when the key
            // is let through to the box.
            Assert.Equal(!aceita, e.Handled);
            return aceita;
        }

        [Fact]
        public void IntegerAceitaSoDigitosEBackspace()
        {
            // "\b" is backspace, which the integer filter lets through like a digit.
            foreach (char c in "09\b")
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                Assert.True(Fenvivik_KeyPress.IsInteger(ref e));
                Assert.False(e.Handled);
            }
            foreach (char c in "a,- ")
            {
                KeyPressEventArgs e = new KeyPressEventArgs(c);
                Assert.False(Fenvivik_KeyPress.IsInteger(ref e));
                Assert.True(e.Handled);
            }
        }

        [Fact]
        public void DecimalComSinalLimitaAsCasasEUmSeparador()
        {
            Assert.Equal(',', Fenvivik_System.DecimalSeparator);
            // "12,3" has one decimal, so a second one fits within 2 places, while "12,34" with '5'
            // would need 3 places and passes only when 3 are allowed.
            Assert.True(Decimal(Caixa("12,3"), '4', 2, true));
            Assert.False(Decimal(Caixa("12,34"), '5', 2, true));
            Assert.True(Decimal(Caixa("12,34"), '5', 3, true));
            // The box already holds a comma, so a second separator is refused.
            Assert.False(Decimal(Caixa("12,3"), ',', 2, true));
            Assert.False(Decimal(Caixa("12"), 'a', 2, true));
            Assert.True(Decimal(Caixa("12"), '\b', 2, true));
        }

        [Fact]
        public void DecimalComSinalTrocaOSinalEZeraAoApagarTudo()
        {
            TextBox txt = Caixa("12,5");
            // The minus key is consumed (false) but flips the sign in the text itself: "12,5"
            // becomes "-12,5", and a second press turns it back.
            Assert.False(Decimal(txt, '-', 2, true));
            Assert.Equal("-12,5", txt.Text);
            Assert.False(Decimal(txt, '-', 2, true));
            Assert.Equal("12,5", txt.Text);

            // With the whole text selected: the separator starts "0," and backspace gives a
            // selected zero with the decimals asked.
            txt.SelectAll();
            Assert.False(Decimal(txt, ',', 2, true));
            Assert.Equal("0,", txt.Text);
            txt.SelectAll();
            Assert.False(Decimal(txt, '\b', 2, true));
            Assert.Equal("0,00", txt.Text);
            // The length 4 covers all of "0,00", so the next key replaces the zero.
            Assert.Equal(4, txt.SelectionLength);

            // A read-only box refuses even a plain digit.
            txt.ReadOnly = true;
            Assert.False(Decimal(txt, '1', 2, true));
        }

        [Fact]
        public void DecimalSemSinalRecusaOMenos()
        {
            TextBox txt = Caixa("12");
            // The unsigned filter refuses '-' and leaves the text as it was, while the separator
            // and digits still pass.
            Assert.False(Decimal(txt, '-', 2, false));
            Assert.Equal("12", txt.Text);
            Assert.True(Decimal(txt, ',', 2, false));
            Assert.True(Decimal(txt, '7', 2, false));
        }

        [Fact]
        public void MaiusculasMinusculasELetrasSemEspaco()
        {
            TextBox txt = Caixa("ab");
            KeyPressEventArgs e = new KeyPressEventArgs('c');
            // UpperCase inserts the converted character at the caret itself and marks the key
            // handled, so "ab" becomes "abC" and the caret moves to 3.
            Fenvivik_KeyPress.UpperCase((object)txt, e);
            Assert.True(e.Handled);
            Assert.Equal("abC", txt.Text);
            Assert.Equal(3, txt.SelectionStart);

            // Enter is swallowed; a full box (MaxLength) leaves the key to the TextBox.
            e = new KeyPressEventArgs('\r');
            Fenvivik_KeyPress.UpperCase(txt, e);
            Assert.True(e.Handled);
            // MaxLength now equals the current length of 3, so no character fits.
            txt.MaxLength = 3;
            e = new KeyPressEventArgs('d');
            Fenvivik_KeyPress.UpperCase(txt, e);
            Assert.False(e.Handled);
            Assert.Equal("abC", txt.Text);

            txt = Caixa("X");
            e = new KeyPressEventArgs('Y');
            Fenvivik_KeyPress.LowerCase((object)txt, e);
            Assert.Equal("Xy", txt.Text);

            // Ctrl+C and Ctrl+V reach the box as control characters: left to the TextBox, the
            // selection kept.
            foreach (char ctrl in "\u0003\u0016")
            {
                txt = Caixa("abc");
                txt.SelectAll();
                e = new KeyPressEventArgs(ctrl);
                Fenvivik_KeyPress.UpperCase(txt, e);
                Assert.False(e.Handled);
                e = new KeyPressEventArgs(ctrl);
                Fenvivik_KeyPress.LowerCase(txt, e);
                Assert.False(e.Handled);
                Assert.Equal("abc", txt.Text);
            }

            e = new KeyPressEventArgs(' ');
            // Space is consumed (Handled true), while a letter passes through to the box.
            Fenvivik_KeyPress.IsAlfaNSpace(ref e);
            Assert.True(e.Handled);
            e = new KeyPressEventArgs('a');
            Fenvivik_KeyPress.IsAlfaNSpace(ref e);
            Assert.False(e.Handled);
        }
    }
}
