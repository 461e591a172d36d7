/*
 * Groups consecutive command lines into a titled block tied to an MD_Distribuicao. It consumes
 * those lines from the caller's list, so the next block starts where this one ended.
 */
using System;
using System.Collections.Generic;

namespace Modelo
{
    public class MD_BlocoComando
    {
        private string _titulo;
        public string Titulo{
            get{return _titulo;}
        }

        private MD_Distribuicao _distribuicao;
        public MD_Distribuicao Distribuicao{
            get{return _distribuicao;}
        }

        private List<MD_Comando> _comandos = new List<MD_Comando>();
        public List<MD_Comando> Comandos{
            get { return _comandos; }
        }

        public MD_BlocoComando(MD_Distribuicao distribuicao, List<string> comandos)
        {
            // The first line must contain #TITULO before #BEGIN. The title starts 8 characters
            // past #TITULO, skipping the 7-character marker and one separator, so "#TITULO Carga
            // #BEGIN" yields "Carga".
            _titulo = comandos[0].Substring(comandos[0].IndexOf("#TITULO") + 8, comandos[0].IndexOf("#BEGIN") - (comandos[0].IndexOf("#TITULO") + 8))
                                    .Replace("\n", "")
                                    .Replace("\r", "")
                                    .Trim();

            _distribuicao = distribuicao;
            _comandos.Add(new MD_Comando(this, comandos[0]));
            comandos.RemoveRange(0, 1);

            // Removing processed lines mutates the caller's list. The loop stops at the next
            // #TITULO line, leaving it for the next block, or when the list runs out.
            while (comandos.Count > 0 && comandos[0].Contains("#TITULO") == false)
            {
                _comandos.Add(new MD_Comando(this, comandos[0]));
                comandos.RemoveRange(0, 1);
            }
        }

    }
}
