/*
 * Declares the Del_AtualizaTela callback, which takes a text and a count, and the two-value
 * TPAcaoConfigBanco enum.
 */
namespace Modelo
{
    public delegate void Del_AtualizaTela(string texto, int quantidadeExecutados);
    public static class MD_Enumerator
    {
        public enum TPAcaoConfigBanco
        {
            CADASTRAR = 0,
            VISUALIZAR = 1
        }
    }
}
