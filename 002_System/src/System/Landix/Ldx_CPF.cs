/*
 * Checks a CPF number. The input is passed through RemoveChars with '-', '.' and ' ' and must then
 * be exactly 11 decimal digits. Both check digits are then recomputed with a modulo-11 weighted
 * sum and compared with the last two digits.
 */
using System;

namespace System.Landix
{
    public static class Ldx_CPF
    {
        /// <summary>
        /// Each thread has its own copy, and the empty-string initializer only covers the first
        /// thread, so Valida assigns the field before anything reads it.
        /// </summary>
        [ThreadStatic]
        private static string _nucpf = "";

        /// <summary>
        /// Reads the value Valida just stored; rejecting non-digits here keeps the later
        /// Int32.Parse calls from throwing.
        /// </summary>
        private static bool CaracteresValidos()
        {
            if (_nucpf.Length <= 0)
                return false;
            foreach (char _chr in _nucpf)
                if (_chr < '0' || _chr > '9')
                    return false;
            return true;
        }

        /// <summary>
        /// Efetua a validação do número do Cadastro de pessoa Física.
        /// </summary>
        /// <param name="_CPF">Número do Cadastro de Pessoa Física</param>
        public static bool Valida(string _CPF)
        {
            _nucpf = new Fenvivik_Object(_CPF).RemoveChars(new char[] { '-', '.', ' ' }).AsString;
            int _multiplicador;
            int _somador;
            int _valida;

            if (_nucpf.Length != 11)
                return false;
            if (!CaracteresValidos())
                return false;


            #region 1 Digito
            // Weights run from 10 down to 2 over the first nine digits. For example, a sum of 162
            // leaves remainder 8, which gives check digit 3; remainders 0 and 1 give 0.
            _multiplicador = 10;
            _somador = 0;
            foreach (char _char in _nucpf.Substring(0, _nucpf.Length - 2)) 
            {
                _somador += (Int32.Parse(_char.ToString()) * _multiplicador); 
                _multiplicador -= 1;
            }
            _somador = _somador % 11;
            _valida = (_somador < 2) ? 0 : 11 - _somador;
            if (_valida != Int32.Parse(_nucpf[9].ToString()))
                return false;
            #endregion
            #region 2 Digito
            // Weights run from 11 down to 2 over the first ten digits, so this pass includes the
            // check digit just verified.
            _multiplicador = 11;
            _somador = 0;

            foreach (char _char in _nucpf.Substring(0, _nucpf.Length - 1))
            {
                _somador += (Int32.Parse(_char.ToString()) * _multiplicador);
                _multiplicador -= 1;
            }
            _somador = _somador % 11;
            _valida = (_somador < 2) ? 0 : 11 - _somador;
            if (_valida != Int32.Parse(_nucpf[10].ToString()))
                return false;
            #endregion

            return true;
        }
    }
}
