namespace System.Landix
{
    /// <summary>
    /// Formatos padrao do sistema: os mesmos que as funcoes *Padrao das conexoes geram no SQL
    /// (dd/mm/yyyy hh:mi:ss, dd/mm/yyyy e hh:mi).
    /// </summary>
    public static class Fenvivik_System
    {
        public const string DateTimeFormat = "dd/MM/yyyy HH:mm:ss";
        public const string DateFormat = "dd/MM/yyyy";
        public const string TimeFormat = "HH:mm";

        /// <summary>
        /// O separador decimal da cultura corrente (configuracoes regionais).
        /// </summary>
        public static char DecimalSeparator
        {
            get { return Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0]; }
        }

        /// <summary>
        /// Inicia o programa com os argumentos e volta sem esperar por ele; mostraJanela false o
        /// inicia com a janela escondida. Devolve false quando o programa nao pode ser iniciado.
        /// </summary>
        public static bool ShellExecute(string file, string args, bool mostraJanela)
        {
            Diagnostics.ProcessStartInfo info = new Diagnostics.ProcessStartInfo(file, args);
            info.UseShellExecute = false;
            info.WindowStyle = mostraJanela ? Diagnostics.ProcessWindowStyle.Normal : Diagnostics.ProcessWindowStyle.Hidden;
            try
            {
                Diagnostics.Process.Start(info);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
