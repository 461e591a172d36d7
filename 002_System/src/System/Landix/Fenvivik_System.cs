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
    }
}
