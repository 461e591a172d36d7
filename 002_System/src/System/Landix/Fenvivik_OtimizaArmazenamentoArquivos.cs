namespace System.Landix
{
    /// <summary>
    /// Espalha os arquivos em subpastas pela chave, para que nenhuma pasta cresca demais: a mesma
    /// chave da sempre a mesma pasta, uma entre QUANTIDADE_DIRETORIOS ("000\" a "999\").
    /// </summary>
    public static class Fenvivik_OtimizaArmazenamentoArquivos
    {
        public const int QUANTIDADE_DIRETORIOS = 1000;

        /// <summary>
        /// Devolve a pasta relativa da chave, terminada pelo separador; quem chama a junta ao
        /// destino e ao nome do arquivo e a cria se faltar.
        /// </summary>
        public static string ObtemDiretorio(string chave)
        {
            int soma = 0;
            foreach (char caractere in chave)
            {
                soma = (soma * 31 + caractere) % QUANTIDADE_DIRETORIOS;
            }

            return soma.ToString("000") + @"\";
        }
    }
}
