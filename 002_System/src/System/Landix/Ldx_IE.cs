/*
 * Checks a state tax registration number by cleaning the input, splitting off its trailing check
 * digits and recomputing them by the rules of the given two-letter state. Valida stores the
 * cleaned input in _nuie and dispatches on the state code to an IE_ method. That method checks
 * length and prefix, calls a Separa_ method to fill _ie with the base and
 * _primeiroDigito/_segundoDigito with the given digits, then passes weights to CalculaPeso and the
 * sum to CalculaDigitoVerificador. For two-digit states, the verified first digit is appended to
 * _ie before the second is computed. Data moves between these steps through the shared fields
 * rather than parameters, so the state methods only make sense after Valida has set _nuie.
 */
using System;

namespace System.Landix {
  /// <summary>
  /// Validates a state tax registration number (IE) against the check-digit rules of the state
  /// given by its two-letter code. All working state lives in static fields, so calls from more
  /// than one thread at once would overwrite each other's values, were they not [ThreadStatic].
  /// </summary>
  public static class Ldx_IE {

    #region Fields

    [ThreadStatic]
    static int _primeiroDigito;
    [ThreadStatic]
    static int _segundoDigito;

    /// <summary>
    /// Passed to RemoveChars in Valida; the lengths checked by the state methods are those of the
    /// string it returns.
    /// </summary>
    static char[] caracteresInvalidos = { '-', '.', ' ', '/' };
    [ThreadStatic]
    private static string _nuie = "";
    [ThreadStatic]
    private static string _dsuf = "";
    [ThreadStatic]
    private static string _ie = "";
    [ThreadStatic]
    private static int _dig;
    #endregion

    #region Private

    /// <summary>
    /// Turns a weighted sum into a check digit: the default is the modulus minus the remainder, and
    /// the switch overrides it per state for the special cases. Example with modulus 11 and sum
    /// 100: remainder 1, default 10. _aux1 and _aux2 carry extra inputs that only AP, GO and PE
    /// read. A code not in the switch gets the default unchanged.
    /// </summary>
    private static int CalculaDigitoVerificador(int _somaPesos, int _modulo, string _UF, int _aux1, int _aux2) {
      int _resto = _somaPesos % _modulo;
      int _retorno = _modulo - _resto;
      int aux;

      switch (_UF) {
        case "AC":
          // A default of 10 or 11 is not one digit, so it maps to 0; the sum 100 above gives 0
          // here.
          if (_retorno == 10 || _retorno == 11) {
            return 0;
          }
          break;

        case "AL":
          // This is (sum * 10) mod modulus written with integer division; sum 50 gives 500 - 45 *
          // 11 = 5. A result of 10 becomes 0.
          aux = (_somaPesos * 10) - (((_somaPesos * 10) / _modulo) * _modulo);
          if (aux == 10) {
            return 0;
          }
          else
            return aux;
        case "AP":
          // The default is recomputed with _aux1 added to the sum before the modulus, so IE_AP's
          // range constants shift the result; an 11 becomes _aux2.
          _retorno = _modulo - ((_aux1 + _somaPesos) % _modulo);
          if (_retorno == 10) {
            return 0;
          }

          if (_retorno == 11) {
            return _aux2;
          }

          break;

        case "AM":
          // Small sums skip the modulus: sum 7 gives 4. From 11 up, remainders 0 and 1 give 0 and
          // others give 11 minus the remainder.
          if (_somaPesos < 11) {
            return 11 - _somaPesos;
          }

          if (_resto <= 1) {
            return 0;
          }
          else {
            return 11 - _resto;
          }

        case "BA":
          // IE_BA picks modulus 10 or 11. With 10, remainder 0 gives 0 and others give 10 minus
          // the remainder (remainder 3 gives 7); with 11, remainders 0 and 1 give 0. Any other
          // modulus returns -1, which no parsed digit equals.
          if (_modulo == 10) {
            if (_resto == 0) {
              return 0;
            }

            break;
          }

          if (_modulo == 11) {
            if (_resto == 0 || _resto == 1) {
              return 0;
            }
            else {
              break;
            }
          }

          return -1;

        case "CE":
          if (_retorno == 10 || _retorno == 11) {
            return 0;
          }

          break;

        case "DF":
          if (_retorno == 10 || _retorno == 11) {
            return 0;
          }

          break;

        case "ES":
          // Remainders 0 and 1 give 0; any other falls through to 11 minus the remainder.
          if (_resto < 2) {
            return 0;
          }
          else if (_resto > 1) {
            break;
          }
          else {
            return -1;
          }

        case "GO":
          // _aux1 is the base as an integer from IE_GO; a remainder of 1 gives 1 only for bases
          // inside this fixed range, otherwise 0.
          if (_resto == 0) {
            return 0;
          }

          if (_resto == 1) {
            if (_aux1 >= 10103105 && _aux1 <= 10119997) {
              return 1;
            }
            else {
              return 0;
            }
          }
          else {
            break;
          }

        case "MA":
          if (_resto == 0 || _resto == 1) {
            return 0;
          }

          break;

        case "MT":
          if (_resto == 0 || _resto == 1) {
            return 0;
          }

          break;

        case "MS":
          if (_resto == 0) {
            return 0;
          }

          // Remainder 0 has already returned, so a default above 9 can only come from remainder 1,
          // and it gives 0.
          if (_retorno > 9) {
            return 0;
          }

          break;

        case "MG":
          if (_resto == 0 || _resto == 1) {
            return 0;
          }

          break;

        case "PA":
          if (_resto == 0 || _resto == 1) {
            return 0;
          }

          break;

        case "PB":
          if (_retorno == 10 || _retorno == 11) {
            return 0;
          }

          break;

        case "PE":
          // IE_PE_Nova passes 0 and gets the remainder-0-or-1 rule; IE_PE_Antiga passes 1 and
          // instead has 10 taken from a two-digit default, so 10 gives 0 and 11 gives 1.
          if (_aux1 == 0) {
            if (_resto == 0 || _resto == 1) {
              return 0;
            }

            break;
          }

          if (_retorno <= 9) {
            return _retorno;
          }

          return _retorno - 10;

        case "PI":
          if (_retorno == 10 || _retorno == 11) {
            return 0;
          }

          break;

        case "PR":
          if (_resto == 0 || _resto == 1) {
            return 0;
          }

          break;

        case "RJ":
          // Remainders 0 and 1 give 0; larger ones give 11 minus the remainder.
          if (_resto > 1) {
            break;
          }
          else {
            return 0;
          }

        case "RN":
          // The remainder is taken of ten times the sum; sum 30 gives 300 mod 11 = 3, and a result
          // of 10 maps to 0.
          _resto = ((_somaPesos * 10) % _modulo);
          if (_resto == 10) {
            return 0;
          }

          return _resto;

        case "RS":
          if (_retorno == 10 || _retorno == 11) {
            return 0;
          }

          break;

        case "RO":
          if (_retorno == 10 || _retorno == 11) {
            // Here 10 maps to 0 and 11 maps to 1, where most states map both to 0.
            return _retorno - 10;
          }

          break;

        case "RR":
          // The remainder itself is the digit. With IE_RR's modulus 9 it stays in 0..8; sum 40
          // gives 4.
          if (_resto == 10) {
            return 0;
          }

          return _resto;

        case "SC":
          if (_resto == 0 || _resto == 1) {
            return 0;
          }

          break;

        case "SE":
          if (_retorno == 10 || _retorno == 11) {
            return 0;
          }

          break;

        case "SP":
          // The plain remainder is the digit, with 10 mapped to 0; sum 123 gives 123 mod 11 = 2.
          if (_resto == 10) {
            return 0;
          }

          return _resto;

        case "TO":
          if (_resto < 2) {
            return 0;
          }

          break;
      }

      // States that broke out of the switch, and unknown codes, get modulus minus remainder.
      return _retorno;
    }

    /// <summary>
    /// Pairs the i-th weight with the i-th character of _ie and sums their products. The weight
    /// array's length sets how many characters are read, so a shorter _ie throws, and Valida's
    /// catch turns that into false. A non-digit character still uses up its weight but adds
    /// nothing. Example: weights {2,3} over "45" give 8 + 15 = 23.
    /// </summary>
    private static int CalculaPeso(int[] _peso) {
      int _soma = 0;
      int i = 0;
      foreach (int peso in _peso) {

        if (Char.IsNumber(_ie[i])) {
          _soma = _soma + (peso * int.Parse(_ie[i].ToString()));
        }

        i++;
      }

      return _soma;
    }

    private static int CalculaPesoMG(int[] _peso) {
      int _soma = 0;
      int i = 0;
      foreach (int peso in _peso) {

        if (Char.IsNumber(_ie[i])) {
          int sm = peso * int.Parse(_ie[i].ToString());

          // A two-digit product is replaced by the sum of its digits, so 2 * 7 = 14 adds 5 rather
          // than 14.
          if (sm > 9) {
            string _t = sm.ToString();
            sm = 0;

            foreach (char c in _t) {
              sm += int.Parse(c.ToString());
            }
          }

          _soma = _soma + sm;
        }

        i++;
      }

      return _soma;
    }

    #endregion



    #region Estados 

    static bool IE_AC() {
      // Thirteen characters: an eleven-digit base starting with 01, then two check digits.
      if (_nuie.Length != 13)
        return false;

      Separa_IE_2digitos();

      if (_nuie.Substring(0, 2) != "01") {
        return false;
      }

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "AC", 0, 0);
      if (_dig != _primeiroDigito) {
        return false;
      }

      // Appending the verified first digit makes _ie twelve characters, matching the twelve
      // weights of the second pass.
      _ie += _primeiroDigito;

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "AC", 0, 0);

      if (_dig != _segundoDigito) {
        return false;
      }

      return true;

    }

    static bool IE_AL() {

      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      if (_nuie.Substring(0, 2) != "24") {
        return false;
      }

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "AL", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_AP() {
      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      if (_nuie.Substring(0, 2) != "03") {
        return false;
      }

      int valor1 = 0;
      int valor2 = 0;
      // The prefix check guarantees the base starts with 03, so this value lies between 3000000
      // and 3999999; only 03000000 falls below every range and keeps both constants at 0.
      int iestadual = Convert.ToInt32(_ie);

      if (iestadual >= 3000001 && iestadual <= 3017000) {
        valor1 = 5;
        valor2 = 0;
      }

      if (iestadual >= 3017001 && iestadual <= 3019022) {
        valor1 = 9;
        valor2 = 1;
      }

      if (iestadual >= 3019023) {
        valor1 = 0;
        valor2 = 0;
      }

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "AP", valor1, valor2);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_AM() {

      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "AM", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_BA() {
      // Eight or nine characters, both with two check digits; here the last digit is verified
      // before the one before it.
      if ((_nuie.Length != 8) && (_nuie.Length != 9)) {
        return false;
      }

      Separa_IE_2digitos();

      if (_nuie.Length == 8) {

        // A first character in this set selects modulus 10, any other selects modulus 11; in the
        // nine-character form the second character decides instead.
        if (_nuie[0].ToString().IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '8' }) >= 0) {
          // The last digit is computed over the six-digit base, then appended so the penultimate
          // digit is computed over seven characters with seven weights.
          _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 7, 6, 5, 4, 3, 2 }), 10, "BA", 0, 0);
          if (_dig != _segundoDigito) {
            return false;
          }
          _ie += _segundoDigito;

          _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 8, 7, 6, 5, 4, 3, 2 }), 10, "BA", 0, 0);
          if (_dig != _primeiroDigito) {
            return false;
          }

        }
        else {

          _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 7, 6, 5, 4, 3, 2 }), 11, "BA", 0, 0);
          // Index 7 is the last character, the same value as _segundoDigito.
          if (_dig != int.Parse(_nuie[7].ToString())) {
            return false;
          }

          _ie += _segundoDigito;
          _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 8, 7, 6, 5, 4, 3, 2 }), 11, "BA", 0, 0);

          if (_dig != _primeiroDigito) {
            return false;
          }

        }
      }
      else if (_nuie.Length == 9) {

        if (_nuie[1].ToString().IndexOfAny(new char[] { '0', '1', '2', '3', '4', '5', '8' }) >= 0) {
          _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 8, 7, 6, 5, 4, 3, 2 }), 10, "BA", 0, 0);
          if (_dig != _segundoDigito) {
            return false;
          }

          _ie += _segundoDigito;

          _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 10, "BA", 0, 0);

          if (_dig != _primeiroDigito) {
            return false;
          }
        }
        else {
          _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 8, 7, 6, 5, 4, 3, 2 }), 11, "BA", 0, 0);
          if (_dig != _segundoDigito) {
            return false;
          }

          _ie += _segundoDigito;
          _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "BA", 0, 0);

          if (_dig != _primeiroDigito) {
            return false;
          }
        }
      }

      return true;

    }

    static bool IE_CE() {
      if (_nuie.Length != 9) {
        return false;
      }

      Separa_IE_1digito();

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "CE", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }



      return true;

    }

    static bool IE_DF() {

      if (_nuie.Length != 13) {
        return false;
      }
      Separa_IE_2digitos();

      if (_nuie.Substring(0, 2) != "07") {
        return false;
      }

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "DF", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      _ie += _primeiroDigito;
      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "DF", 0, 0);

      if (_dig != _segundoDigito) {
        return false;
      }

      return true;

    }

    static bool IE_ES() {

      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "ES", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_GO() {

      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      // Only bases starting 10, 11 or 15 pass.
      if (_nuie.Substring(0, 2) != "10" && _nuie.Substring(0, 2) != "11" && _nuie.Substring(0, 2) != "15")
        return false;

      // For this one base, either 0 or 1 is accepted as the digit without any calculation.
      if (_ie == "11094402") {
        if (_primeiroDigito == 0 || _primeiroDigito == 1) {
          return true;
        }
      }

      // The base is also passed as an integer because GO's remainder-1 case depends on its range.
      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "GO", Convert.ToInt32(_ie), 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_MA() {

      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      if (_nuie.Substring(0, 2) != "12")
        return false;

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "MA", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_MT() {

      // Eleven characters, with ten weights over the ten-digit base.
      if (_nuie.Length != 11)
        return false;

      Separa_IE_1digito();

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "MT", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_MS() {

      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      if (_nuie.Substring(0, 2) != "28")
        return false;

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "MS", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_MG() {

      if (_nuie.Length != 13)
        return false;

      Separa_IE_2digitos();

      // A 0 goes in after the third character so the eleven-digit base fills twelve alternating
      // 1/2 weights; "12345678901" is weighed as "123045678901".
      _ie = _ie.Substring(0, 3) + "0" + _ie.Substring(3);

      int i = 0;
      int soma = 0;

      soma = CalculaPesoMG(new int[] { 1, 2, 1, 2, 1, 2, 1, 2, 1, 2, 1, 2 });

      i = soma % 10;

      if (i > 0) {
        // This reduces to 10 - (sum mod 10). With sum 43 the digit is 7. A sum that ends in 0
        // yields 0.
        _dig = (soma - i + 10) - soma;
      }
      else {
        _dig = 0;
      }

      if (_dig != _primeiroDigito) {
        return false;
      }

      // Splitting again restores _ie to the eleven-digit base without the inserted 0; the first
      // digit is then appended, giving the twelve characters the second pass weighs.
      Separa_IE_2digitos();

      _ie += _primeiroDigito;


      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 3, 2, 11, 10, 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "MG", 0, 0);

      if (_dig != _segundoDigito) {
        return false;
      }

      return true;
    }

    static bool IE_PA() {

      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      if (_nuie.Substring(0, 2) != "15")
        return false;

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "PA", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_PB() {

      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "PB", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_PE() {

      // The nine-character form is tried first; each form rejects the other's length, so at most
      // one of them does the calculation.
      return IE_PE_Nova() || IE_PE_Antiga();

    }

    static bool IE_PE_Antiga() {
      if (_nuie.Length != 14)
        return false;

      Separa_IE_1digito();

      // The trailing 1 selects the PE rule that takes 10 from a two-digit default.
      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 5, 4, 3, 2, 1, 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "PE", 1, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_PE_Nova() {
      if (_nuie.Length != 9)
        return false;

      Separa_IE_2digitos();

      // The seven-digit base gives the first digit, which is then appended for the eight-weight
      // second pass.
      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 8, 7, 6, 5, 4, 3, 2 }), 11, "PE", 0, 0);
      if (_dig != _primeiroDigito) {
        return false;
      }

      _ie += _primeiroDigito;

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "PE", 0, 0);

      if (_dig != _segundoDigito) {
        return false;
      }

      return true;

    }

    static bool IE_PI() {

      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "PI", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_PR() {

      // Ten characters: an eight-digit base, then the first digit appended for a nine-weight
      // second pass.
      if (_nuie.Length != 10)
        return false;

      Separa_IE_2digitos();

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 3, 2, 7, 6, 5, 4, 3, 2 }), 11, "PR", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      _ie += _primeiroDigito;

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 4, 3, 2, 7, 6, 5, 4, 3, 2 }), 11, "PR", 0, 0);

      if (_dig != _segundoDigito) {
        return false;
      }

      return true;

    }

    static bool IE_RJ() {

      // No length is checked here: the seven weights read the first seven characters of the base,
      // and a shorter base throws and ends as false.
      Separa_IE_1digito();

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 2, 7, 6, 5, 4, 3, 2 }), 11, "RJ", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_RN() {

      if (_nuie.Length != 9 && _nuie.Length != 10)
        return false;

      Separa_IE_1digito();

      if (_nuie.Substring(0, 2) != "20")
        return false;

      // The nine-character form weighs eight base digits and the ten-character form weighs nine,
      // both by RN's ten-times-sum rule.
      if (_nuie.Length == 9) {
        _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "RN", 0, 0);

        if (_dig != _primeiroDigito) {
          return false;
        }
      }
      else {
        _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 10, 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "RN", 0, 0);
        if (_dig != _primeiroDigito) {
          return false;
        }
      }

      return true;

    }

    static bool IE_RS() {

      if (_nuie.Length != 10)
        return false;

      Separa_IE_1digito();

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 2, 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "RS", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_RO() {

      if (_nuie.Length != 9 && _nuie.Length != 14)
        return false;

      Separa_IE_1digito();

      if (_nuie.Length == 9) {

        // In the nine-character form the first three characters are dropped, leaving a five-digit
        // base for five weights; the fourteen-character form weighs all thirteen base digits.
        _ie = _ie.Substring(3);
        _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 6, 5, 4, 3, 2 }), 11, "RO", 0, 0);

        if (_dig != _primeiroDigito) {
          return false;
        }
      }
      else {
        _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 6, 5, 4, 3, 2, 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "RO", 0, 0);

        if (_dig != _primeiroDigito) {
          return false;
        }
      }



      return true;

    }

    static bool IE_RR() {

      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      // Ascending weights with modulus 9; the digit is the plain remainder.
      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 1, 2, 3, 4, 5, 6, 7, 8 }), 9, "RR", 0, 0);

      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_SC() {

      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "SC", 0, 0);
      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_SE() {

      if (_nuie.Length != 9)
        return false;

      Separa_IE_1digito();

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "SE", 0, 0);
      if (_dig != _primeiroDigito) {
        return false;
      }

      return true;

    }

    static bool IE_SP() {

      if ((_nuie.Length != 12) && (_nuie.Length != 13))
        return false;

      // A leading P, in either case, marks the thirteen-character form: one check digit at index 9
      // over the eight characters after the P, and the characters after index 9 take no part.
      if (_nuie.Substring(0, 1).ToUpper() == "P") {

        if (_nuie.Length != 13)
          return false;

        _ie = _nuie.Substring(1, 8);
        _primeiroDigito = int.Parse(_nuie[9].ToString());
        _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 1, 3, 4, 5, 6, 7, 8, 10 }), 11, "SP", 0, 0);
        if (_dig != _primeiroDigito)
          return false;
      }
      else {
        // The twelve-digit form has a digit at index 8 that checks the first eight characters, and
        // one at index 11 that checks the first eleven, which include the first digit.
        if (_nuie.Length != 12)
          return false;

        _ie = _nuie.Substring(0, 8);
        _primeiroDigito = Convert.ToInt32(_nuie[8].ToString());
        _segundoDigito = Convert.ToInt32(_nuie[11].ToString());

        _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 1, 3, 4, 5, 6, 7, 8, 10 }), 11, "SP", 0, 0);
        if (_dig != _primeiroDigito)
          return false;

        _ie = _nuie.Substring(0, 11);

        _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 3, 2, 10, 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "SP", 0, 0);
        if (_dig != _segundoDigito)
          return false;

      }

      return true;

    }

    static bool IE_TO() {

      if ((_nuie.Length != 9) && (_nuie.Length != 11))
        return false;

      Separa_IE_1digito();

      if (_nuie.Substring(0, 2) != "29")
        return false;

      // For eleven characters, the third and fourth must be one of these four pairs; they are then
      // cut from the base, so eight characters remain for the eight weights.
      if (_nuie.Length == 11)
        if (_nuie.Substring(2, 2) != "01" &&
            _nuie.Substring(2, 2) != "02" &&
            _nuie.Substring(2, 2) != "03" &&
            _nuie.Substring(2, 2) != "99")
          return false;

      if (_nuie.Length == 11)
        _ie = _nuie.Substring(0, 2) + _ie.Substring(4);

      _dig = CalculaDigitoVerificador(CalculaPeso(new int[] { 9, 8, 7, 6, 5, 4, 3, 2 }), 11, "TO", 0, 0);
      if (_dig != _primeiroDigito)
        return false;

      return true;

    }

    #endregion

    #region Pré validações
    /// <summary>
    /// The last character becomes the single check digit and the rest the base. A non-digit there
    /// makes Convert.ToInt32 throw, and an empty _nuie makes Substring throw; Valida turns either
    /// into false.
    /// </summary>
    static void Separa_IE_1digito() {
      _ie = _nuie.Substring(0, _nuie.Length - 1);
      _primeiroDigito = Convert.ToInt32(_nuie[_nuie.Length - 1].ToString());
    }

    /// <summary>
    /// The penultimate character is the first digit and the last is the second; IE_MG also calls
    /// this again to reset _ie.
    /// </summary>
    static void Separa_IE_2digitos() {
      _ie = _nuie.Substring(0, _nuie.Length - 2);
      _segundoDigito = Convert.ToInt32(_nuie[_nuie.Length - 1].ToString());
      _primeiroDigito = Convert.ToInt32(_nuie[_nuie.Length - 2].ToString());
    }
    #endregion

    #region Validação

    public static bool Valida(string _IE, string _UF) {

      // The cleaning runs before the try block, so an exception from it reaches the caller instead
      // of becoming false.
      _nuie = new Fenvivik_Object(_IE).RemoveChars(caracteresInvalidos).AsString;
      _dsuf = _UF;

      try {
        // The code is matched in upper case, so "sp" works; a null code throws inside the try and
        // returns false, and an unknown code reaches the final false.
        switch (_UF.ToUpper()) {

          case "AC":
            return IE_AC();

          case "AL":
            return IE_AL();

          case "AP":
            return IE_AP();

          case "AM":
            return IE_AM();

          case "BA":
            return IE_BA();

          case "CE":
            return IE_CE();

          case "DF":
            return IE_DF();

          case "ES":
            return IE_ES();

          case "GO":
            return IE_GO();

          case "MA":
            return IE_MA();

          case "MT":
            return IE_MT();

          case "MS":
            return IE_MS();

          case "MG":
            return IE_MG();

          case "PA":
            return IE_PA();

          case "PB":
            return IE_PB();

          case "PR":
            return IE_PR();

          case "PE":
            return IE_PE();

          case "PI":
            return IE_PI();

          case "RJ":
            return IE_RJ();

          case "RN":
            return IE_RN();

          case "RS":
            return IE_RS();

          case "RO":
            return IE_RO();

          case "RR":
            return IE_RR();

          case "SC":
            return IE_SC();

          case "SP":
            return IE_SP();

          case "SE":
            return IE_SE();

          case "TO":
            return IE_TO();
        }

        return false;

      } catch {
        return false;
      };

    }
    #endregion


  }
}
