/*
 * Checks Ldx_CPF.Valida on fixed cases and Ldx_IE.Valida on state registration numbers. Gera
 * builds each number from a body by appending the check digits of that state's rule. Each IE case
 * is validated in three forms: plain, with a dot and a slash inserted and the state in lowercase,
 * and with one check digit changed. Further tests cover bad length, prefix and state, and two
 * threads validating at once.
 */
using System.Landix;
using System.Linq;
using System.Threading;
using Xunit;

namespace Testes.Validadores
{
    public class DocumentosTests
    {
        [Theory]
        [InlineData("111.444.777-35", true)]
        [InlineData("11144477735", true)]
        [InlineData("111.444.777-36", false)]
        [InlineData("111.444.777-45", false)]
        [InlineData("1114447773", false)]
        [InlineData("111a4477735", false)]
        public void CPF(string cpf, bool valido)
        {
            Assert.Equal(valido, Ldx_CPF.Valida(cpf));
        }

        // Digitos verificadores pelas regras publicadas de cada estado (SINTEGRA).
        private static int Soma(string corpo, int[] pesos)
        {
            // Multiplies each digit by the weight at the same position, so there must be at least
            // as many weights as digits. Example: "12" with weights 3,2 gives 1×3 + 2×2 = 7.
            return corpo.Select((c, i) => (c - '0') * pesos[i]).Sum();
        }

        private static int[] Descendo(int n) // n+1, n, ..., 2
        {
            return Enumerable.Range(0, n).Select(i => n + 1 - i).ToArray();
        }

        // 11 - resto; resto 0 ou 1 da 0.
        private static string Mod11(string corpo, params int[] pesos)
        {
            // Without explicit weights, the body's own length picks the descending weights.
            // Example: "12" is weighed 3,2 for a sum of 7, remainder 7, digit 11 − 7 = 4, giving
            // "124".
            int resto = Soma(corpo, pesos.Length > 0 ? pesos : Descendo(corpo.Length)) % 11;
            return corpo + (resto < 2 ? 0 : 11 - resto);
        }

        private static string Gera(string uf, string corpo)
        {
            int soma;
            switch (uf)
            {
                case "AC":
                case "DF":
                    return Mod11(Mod11(corpo, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2), 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2);
                case "AL":
                case "RN":
                    // Multiplying by 10 before taking mod 11 yields the digit directly, and a
                    // remainder of 10 becomes 0.
                    return corpo + Soma(corpo, Descendo(corpo.Length)) * 10 % 11 % 10;
                case "AP":
                    // p and d depend on which range the body's number falls in, and the body must
                    // have eight digits to match Descendo(8). Example: 3012345 from "03012345" is
                    // at most 3017000, so p=5 and d=0. The sum is 74, (5+74)%11 = 2, the digit is
                    // 9, giving "030123459".
                    int numero = int.Parse(corpo), p = numero <= 3017000 ? 5 : numero <= 3019022 ? 9 : 0, d = numero > 3017000 && numero <= 3019022 ? 1 : 0;
                    int dv = 11 - (p + Soma(corpo, Descendo(8))) % 11;
                    return corpo + (dv == 10 ? 0 : dv == 11 ? d : dv);
                case "BA":
                    // The sixth digit from the end picks modulo 10 or 11: in "123456" it is 1, so
                    // modulo 10 applies.
                    bool mod10 = "0123458".IndexOf(corpo[corpo.Length - 6]) >= 0;
                    int modulo = mod10 ? 10 : 11;
                    int resto2 = Soma(corpo, Descendo(corpo.Length)) % modulo;
                    int dv2 = mod10 ? (10 - resto2) % 10 : (resto2 < 2 ? 0 : 11 - resto2);
                    int resto1 = Soma(corpo + dv2, Descendo(corpo.Length + 1)) % modulo;
                    int dv1 = mod10 ? (10 - resto1) % 10 : (resto1 < 2 ? 0 : 11 - resto1);
                    // The second digit is computed first, over the body, and the first digit over
                    // the body plus that digit. Example for "123456": a sum of 77 gives second
                    // digit 3, then 104 over "1234563" gives first digit 6, so the result is
                    // "12345663".
                    return corpo + dv1 + dv2;
                case "GO":
                    soma = Soma(corpo, Descendo(8)) % 11;
                    int go = int.Parse(corpo);
                    // A remainder of 1 gives 1 only when the body's number lies inside the range
                    // shown, and 0 elsewhere.
                    return corpo + (soma == 0 ? 0 : soma == 1 ? (go >= 10103105 && go <= 10119997 ? 1 : 0) : 11 - soma);
                case "MG":
                    string comZero = corpo.Substring(0, 3) + "0" + corpo.Substring(3);
                    // A 0 is inserted after the third digit and the weights alternate 1 and 2.
                    // Each product adds its own digits, so 14 counts as 1 + 4. The first check
                    // digit then brings the total up to a multiple of 10.
                    soma = comZero.Select((c, i) => (c - '0') * (i % 2 == 0 ? 1 : 2)).Sum(x => x / 10 + x % 10);
                    return Mod11(corpo + (10 - soma % 10) % 10, 3, 2, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2);
                case "MT":
                    return Mod11(corpo, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2);
                case "PE":
                    // In the 13-digit form a remainder of 0 gives (11 − 0) % 10 = 1, and a
                    // remainder of 1 gives 0. Shorter bodies take two passes with the default
                    // weights.
                    if (corpo.Length == 13)
                        return corpo + (11 - Soma(corpo, new[] { 5, 4, 3, 2, 1, 9, 8, 7, 6, 5, 4, 3, 2 }) % 11) % 10;
                    return Mod11(Mod11(corpo));
                case "PR":
                    return Mod11(Mod11(corpo, 3, 2, 7, 6, 5, 4, 3, 2), 4, 3, 2, 7, 6, 5, 4, 3, 2);
                case "RJ":
                    return Mod11(corpo, 2, 7, 6, 5, 4, 3, 2);
                case "RS":
                    return Mod11(corpo, 2, 9, 8, 7, 6, 5, 4, 3, 2);
                case "RO":
                    string parte = corpo.Length == 8 ? corpo.Substring(3) : corpo;
                    return corpo + (11 - Soma(parte, parte.Length == 5 ? Descendo(5) : new[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }) % 11) % 10;
                case "RR":
                    return corpo + Soma(corpo, new[] { 1, 2, 3, 4, 5, 6, 7, 8 }) % 9;
                case "SP":
                    int[] pesosSP = { 1, 3, 4, 5, 6, 7, 8, 10 };
                    // In the P form the check digit is weighed over the eight digits after the P
                    // and inserted at position 9, not appended; the test alters that digit instead
                    // of the last one.
                    if (corpo[0] == 'P')
                        return corpo.Substring(0, 9) + Soma(corpo.Substring(1, 8), pesosSP) % 11 % 10 + corpo.Substring(9);
                    // Otherwise the first digit goes after the eighth, and the second is weighed
                    // over those eleven characters and appended.
                    string onze = corpo.Substring(0, 8) + Soma(corpo.Substring(0, 8), pesosSP) % 11 % 10 + corpo.Substring(8);
                    return onze + Soma(onze, new[] { 3, 2, 10, 9, 8, 7, 6, 5, 4, 3, 2 }) % 11 % 10;
                case "TO":
                    // A ten-digit body drops its third and fourth digits for the computation.
                    // Substring(8) then keeps only the digit that Mod11 appended to the eight
                    // digits it weighed.
                    return corpo + Mod11(corpo.Length == 10 ? corpo.Substring(0, 2) + corpo.Substring(4) : corpo).Substring(8);
                default: // AM, CE, ES, MA, MS, PA, PB, PI, SC, SE: 11 - resto sobre 9..2
                    return Mod11(corpo);
            }
        }

        [Theory]
        [InlineData("AC", "01004823001")]
        [InlineData("AL", "24000004")]
        [InlineData("AP", "03012345")]
        [InlineData("AP", "03018000")]
        [InlineData("AP", "03020000")]
        [InlineData("AM", "04123456")]
        [InlineData("BA", "123456")]
        [InlineData("BA", "612345")]
        [InlineData("BA", "1000003")]
        [InlineData("BA", "1700000")]
        [InlineData("CE", "06000001")]
        [InlineData("DF", "07300001001")]
        [InlineData("ES", "08230033")]
        [InlineData("GO", "10987654")]
        [InlineData("MA", "12000038")]
        [InlineData("MT", "0013000001")]
        [InlineData("MS", "28312345")]
        [InlineData("MG", "06223213800")]
        [InlineData("MG", "06223213806")] // primeiro digito 0
        [InlineData("PA", "15999999")]
        [InlineData("PB", "16000001")]
        [InlineData("PR", "12345678")]
        [InlineData("PE", "0321418")]
        [InlineData("PE", "1810010000004")]
        [InlineData("PI", "19301656")]
        [InlineData("RJ", "1234567")]
        [InlineData("RN", "20040040")]
        [InlineData("RN", "200400401")]
        [InlineData("RS", "224365879")]
        [InlineData("RO", "0000000062521")]
        [InlineData("RO", "10162521")]
        [InlineData("RR", "24006628")]
        [InlineData("SC", "25104033")]
        [InlineData("SP", "1103068244")]
        [InlineData("SP", "P01100424073")]
        [InlineData("SE", "27123456")]
        [InlineData("TO", "2901022783")]
        [InlineData("TO", "29022783")]
        public void IE(string uf, string corpo)
        {
            string ie = Gera(uf, corpo);
            char ultimo = ie[ie.Length - 1];
            // Adding 1 modulo 10 always changes the digit, with 9 turning into 0.
            string errado = ie.Substring(0, ie.Length - 1) + (char)('0' + (ultimo - '0' + 1) % 10);
            if (corpo[0] == 'P') errado = ie.Substring(0, 9) + (char)('0' + (ie[9] - '0' + 1) % 10) + ie.Substring(10);

            Assert.True(Ldx_IE.Valida(ie, uf), ie);
            // The validator must ignore the inserted dot and slash and the case of the state.
            Assert.True(Ldx_IE.Valida(ie.Substring(0, 2) + "." + ie.Substring(2, 3) + "/" + ie.Substring(5), uf.ToLower()), ie);
            Assert.False(Ldx_IE.Valida(errado, uf), errado);
        }

        [Fact]
        public void IEDeTamanhoOuPrefixoErradoOuEstadoDesconhecido()
        {
            Assert.False(Ldx_IE.Valida(Gera("CE", "06000001") + "0", "CE"));
            // The check digits are right for this body, so the 25 prefix alone makes it invalid
            // for AL, whose case above starts with 24.
            Assert.False(Ldx_IE.Valida(Gera("AL", "25000004"), "AL"));
            Assert.False(Ldx_IE.Valida(Gera("CE", "06000001"), "XX"));
            Assert.False(Ldx_IE.Valida("1", "RJ"));
        }

        [Fact]
        public void IEEmDuasThreadsAoMesmoTempo()
        {
            string mg = Gera("MG", "06223213800"), ac = Gera("AC", "01004823001");
            int erros = 0;
            // Both threads write erros, hence Interlocked; Join makes sure the other loop is done
            // before the count is checked.
            Thread outra = new Thread(() => { for (int i = 0; i < 20000; i++) if (!Ldx_IE.Valida(ac, "AC")) Interlocked.Increment(ref erros); });
            outra.Start();
            for (int i = 0; i < 20000; i++)
                if (!Ldx_IE.Valida(mg, "MG")) Interlocked.Increment(ref erros);
            outra.Join();
            Assert.Equal(0, erros);
        }
    }
}
