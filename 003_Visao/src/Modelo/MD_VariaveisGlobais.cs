/*
 * Holds a named mutex identifier and process-wide path settings as static fields that any code in
 * the program can read or assign.
 */
namespace Modelo
{
    public static class MD_VariaveisGlobais
    {
        public const string NOME_MUTEX = @"Global\2981C2CD-E679-41D9-9438-8FC3F3041CBF";

        public static string caminhoAplicacao;
        public static string caminhoImagensOrigem;
        public static string caminhoImagensDestino;
        public static string caminhoDiretorioLog;
        public static string caminhoTemp;
    }
}
