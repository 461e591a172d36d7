// Stand-in for ConfigBD.exe, the maker's separate settings program, which is not in the tree.
// "ConfigBD.exe /na <file>" creates <file> by showing draterio's own FO_ConfigBanco in CADASTRAR
// mode; it exits 0 on OK and 1 on cancel.
using System;
using System.Windows.Forms;
using Modelo;
using Visao;

namespace ConfigBD
{
    static class Program
    {
        [STAThread]
        static int Main(string[] args)
        {
            Application.EnableVisualStyles();
            FO_ConfigBanco configBanco = new FO_ConfigBanco(MD_Enumerator.TPAcaoConfigBanco.CADASTRAR);
            if (args.Length > 1 && args[0] == "/na")
                configBanco.ArquivoConfiguracao = args[1];
            DialogResult resultado = configBanco.ShowDialog();
            configBanco.Fechar();
            return resultado == DialogResult.OK ? 0 : 1;
        }
    }
}
