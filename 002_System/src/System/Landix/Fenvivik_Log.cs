using System.IO;

namespace System.Landix
{
    /// <summary>
    /// Log em arquivo texto: cada linha vai ao fim do arquivo precedida da data e hora
    /// (Fenvivik_System.DateTimeFormat); a pasta do arquivo e criada se faltar. Com apagaLogsAntigos,
    /// os logs ao lado dele (mesma pasta e extensao) sem alteracao ha mais de diasManterLog dias sao
    /// apagados ao abrir o log.
    /// </summary>
    public class Fenvivik_Log
    {
        private string _arquivo;

        public Fenvivik_Log(string arquivo, int diasManterLog, bool apagaLogsAntigos)
        {
            this._arquivo = arquivo;
            string diretorio = new FileInfo(arquivo).DirectoryName;
            Directory.CreateDirectory(diretorio);

            if (apagaLogsAntigos)
            {
                foreach (string antigo in Ldx_Diretorio.GetFiles(diretorio, "*" + Path.GetExtension(arquivo)))
                {
                    if (File.GetLastWriteTime(antigo) < DateTime.Now.AddDays(-diasManterLog))
                    {
                        Ldx_File.Deleta(antigo);
                    }
                }
            }
        }

        public void EscreveLog(string texto)
        {
            File.AppendAllText(this._arquivo, DateTime.Now.ToString(Fenvivik_System.DateTimeFormat) + " " + texto + Environment.NewLine);
        }
    }
}
