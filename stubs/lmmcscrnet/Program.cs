// Stand-in for lmmcscrnet.exe, the maker's transfer program that System.Landix.LmmcScript starts
// (ExecuteLMMC) from the application folder. It reads the script LmmcScript wrote (\temp\script.lms,
// or the file given as first argument), copies each line to the script's LogFile and ends. It makes
// no connection and clicks none of the form's buttons.
using System;
using System.Collections.Generic;
using System.IO;

namespace lmmcscrnet
{
    static class Program
    {
        static string Caminho(string caminho)
        {
            return caminho.Replace('\\', Path.DirectorySeparatorChar);
        }

        static int Main(string[] args)
        {
            string script = Caminho(args.Length > 0 ? args[0] : @"\temp\script.lms");
            if (!File.Exists(script))
                return 1;

            string log = null;
            List<string> linhas = new List<string>();
            foreach (string linha in File.ReadAllLines(script))
            {
                if (linha.StartsWith("LogFile "))
                    log = Caminho(linha.Substring(8).Trim());
                linhas.Add(linha);
            }
            if (log != null)
                File.WriteAllLines(log, linhas);
            return 0;
        }
    }
}
