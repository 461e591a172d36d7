/*
 * Parses an update script into distributions and runs the SQL of those numbered above the database
 * version. CarregaDistribuicoes reads the file line by line, collecting each distribution's header
 * tokens and commands, and NovaDistribuicao hands them to the constructor, which splits them into
 * blocks. QuantidadeComandosExecutar gives the total for a progress display. ExecutaComandos then
 * sends each command through Conexao.Connection, advancing that progress once per command whether
 * it succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Persistencia;

namespace Modelo
{
    /// <summary>
    /// One distribution of the update script. A distribution starts at a line
    /// "#DISTRIBUICAO n" ("#DISTRIBUICAO n #MARCO" for a Marco) and holds blocks that start at
    /// "#TITULO title #BEGIN". A command ends at a line ending in ';' (the ';' is not sent).
    /// </summary>
    public class MD_Distribuicao
    {
        private int _numeroDistribuicao;
        public int NumeroDistribuicao{
            get{return _numeroDistribuicao;}
        }

        private bool _marco;
        public bool Marco{
            get{return _marco;}
        }

        private List<MD_BlocoComando> _blocos = new List<MD_BlocoComando>();
        public List<MD_BlocoComando> Blocos{
            get{return _blocos;}
        }

        public int TotalComandos{
            get{
                int total = 0;
                foreach (MD_BlocoComando bloco in _blocos)
                    total += bloco.Comandos.Count;
                return total;
            }
        }

        /// <summary>
        /// Example: with VersaoBancoDados 40, distribution 41 runs and distribution 40 is skipped.
        /// </summary>
        public bool DeveExecutarComandos{
            get{return _numeroDistribuicao > MD_GlobalVars.VersaoBancoDados;}
        }

        public MD_Distribuicao(int numeroDistribuicao, bool marco, List<string> comandos)
        {
            _numeroDistribuicao = numeroDistribuicao;
            _marco = marco;
            // Commands before the first #TITULO would belong to no block, so the script is
            // rejected.
            if (comandos.Count == 0 || !comandos[0].Contains("#TITULO"))
                throw new Exception("A distribuição " + numeroDistribuicao + " não começa com #TITULO ... #BEGIN.");
            // The loop ends only once the block constructors have left the list empty.
            while (comandos.Count > 0)
                _blocos.Add(new MD_BlocoComando(this, comandos));
        }

        public static List<MD_Distribuicao> CarregaDistribuicoes(string path, ref string msg)
        {
            List<MD_Distribuicao> distribuicoes = new List<MD_Distribuicao>();
            try
            {
                string[] cabecalho = null;
                List<string> comandos = new List<string>();
                string comando = "";
                foreach (string linha in File.ReadAllLines(path, Encoding.Default))
                {
                    string texto = linha.Trim();
                    // The header is recognised in any case, and reaching it closes the previous
                    // distribution with its pending text.
                    if (texto.ToUpper().StartsWith("#DISTRIBUICAO"))
                    {
                        if (cabecalho != null)
                            distribuicoes.Add(NovaDistribuicao(cabecalho, comandos, comando));
                        // Example: "#distribuicao 12 #marco" gives
                        // ["#DISTRIBUICAO","12","#MARCO"], so the number is 12 and Marco is true.
                        cabecalho = texto.ToUpper().Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                        comandos = new List<string>();
                        comando = "";
                    }
                    else if (texto != "")
                    {
                        // Blank lines are skipped everywhere, but any other text ahead of the
                        // first header aborts the load.
                        if (cabecalho == null)
                            throw new Exception("Há texto antes da primeira linha #DISTRIBUICAO.");
                        if (texto.EndsWith(";"))
                        {
                            // Example: the lines "UPDATE t" and "SET a = 1;" give the command
                            // "UPDATE t\nSET a = 1".
                            comandos.Add(comando + texto.Substring(0, texto.Length - 1));
                            comando = "";
                        }
                        else
                            comando += texto + "\n";
                    }
                }
                if (cabecalho == null)
                    throw new Exception("O script não tem nenhuma linha #DISTRIBUICAO.");
                distribuicoes.Add(NovaDistribuicao(cabecalho, comandos, comando));
            }
            catch (Exception e)
            {
                // Any failure, such as a header with a missing or non-numeric number, empties the
                // list, so the caller gets only this message.
                msg = "O script " + path + " não pode ser executado.\n" + e.Message;
                distribuicoes.Clear();
            }
            return distribuicoes;
        }

        private static MD_Distribuicao NovaDistribuicao(string[] cabecalho, List<string> comandos, string comando)
        {
            // Text left without a closing ';' at the end of a distribution still becomes its last
            // command.
            if (comando.Trim() != "")
                comandos.Add(comando);
            // #MARCO counts only when it follows the number, at index 2 or later.
            return new MD_Distribuicao(Convert.ToInt32(cabecalho[1]), Array.IndexOf(cabecalho, "#MARCO") > 1, comandos);
        }

        public static int QuantidadeComandosExecutar(List<MD_Distribuicao> distribuicoes)
        {
            // Sums only what ExecutaComandos will report, one unit per command, so it can serve as
            // the progress maximum.
            int total = 0;
            foreach (MD_Distribuicao distribuicao in distribuicoes)
                if (distribuicao.DeveExecutarComandos)
                    total += distribuicao.TotalComandos;
            return total;
        }

        /// <summary>
        /// Runs every command when the distribution is above the database version, reporting
        /// each one through atualizaTela; returns how many succeeded (0 when it is not run).
        /// </summary>
        public int ExecutaComandos(Del_AtualizaTela atualizaTela, ref string erros)
        {
            int executados = 0;
            if (!DeveExecutarComandos)
                return 0;
            foreach (MD_BlocoComando bloco in _blocos)
                foreach (MD_Comando comando in bloco.Comandos)
                {
                    try
                    {
                        // A failing command is logged and collected in erros, and the loop goes on
                        // with the next one.
                        Conexao.Connection.Execute(comando.Sql);
                        executados++;
                    }
                    catch (Exception e)
                    {
                        string erro = "Distribuição " + _numeroDistribuicao + ", " + bloco.Titulo + ": " + e.Message;
                        MD_GlobalVars.CriaLogTxt(erro + " - " + comando.Sql);
                        erros += erro + "\n" + comando.Sql + "\n\n";
                    }
                    // Called after every command, failed or not, so progress reaches
                    // QuantidadeComandosExecutar's total.
                    atualizaTela(bloco.Titulo, 1);
                }
            return executados;
        }
    }
}
