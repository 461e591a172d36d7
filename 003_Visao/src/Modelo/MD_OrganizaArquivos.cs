/*
 * Copies JPEG images from per-platform subfolders of a source directory into a cleared destination
 * tree, keeping only images that pass the platform and size rules. SeparaImagens deletes the
 * destination's subdirectories and resets the three counters. It then hands each platform folder
 * captured at construction to SeparaImagensPlataforma. That method checks each file through
 * VerificaResolucao, which picks a checker by folder name and a size limit by the file name's
 * second character. Accepted files are copied into a subfolder derived from the name before any
 * '~'; progress goes to the optional callback and failures go to the log.
 */
namespace Modelo
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Landix;
    using System.Linq;

    public class MD_OrganizaArquivos
    {
        #region Constantes

        /// <summary>
        /// Representa a string que indica o caractere que separa um arquivo base de um derivado.
        /// </summary>
        private const string SEPARADOR_DERIVACAO = "!";
        /// <summary>
        /// Marks the end of the base name: in "a12~2.jpg" the part "a12" decides the target
        /// subfolder.
        /// </summary>
        private const string SEPARADOR_ORDENACAO = "~";
        private const string SEPARADOR_EXTENSAO = ".";
        private const string SEPARADOR_DIRETORIOS = @"\";

        #endregion

        /// <summary>
        /// Receives progress events; what valor holds depends on tipo, as listed on
        /// EN_TiposCallback.
        /// </summary>
        public delegate void ArquivoCopiado(EN_TiposCallback tipo, object valor);
        /// <summary>
        /// NovaPlataformaIniciada carries the platform display name, TotalArquivosPlataformaAtual
        /// an int file count, ArquivoCopiado and ErroNaCopia the file name, and
        /// LimpandoDiretorioDestino null.
        /// </summary>
        public enum EN_TiposCallback
        {
            NovaPlataformaIniciada,
            TotalArquivosPlataformaAtual,
            ArquivoCopiado,
            ErroNaCopia,
            LimpandoDiretorioDestino
        }

        #region Atributos

        private DirectoryInfo _diretorioOrigem;

        // Diretórios das Plataformas.
        private DirectoryInfo[] _diretoriosPlataformasOrigem;
        private DirectoryInfo _diretorioDestino;

        private ArquivoCopiado _callbackArquivoCopiado;
        /// <summary>
        /// These counters add up over one SeparaImagens run and are set back to zero at its start,
        /// so they are meaningful only after a run.
        /// </summary>
        private int _totalImagensCopiadas;
        private int _totalImagensErroCopia;
        private int _totalImagensForaResolucao;

        private Fenvivik_Log _log;

        #endregion

        #region Propriedades

        /// <summary>
        /// Recounts on every read by listing the top-level *.jpg files of each platform folder
        /// captured by the constructor; it includes images that will later fail the size check and
        /// be skipped.
        /// </summary>
        public int QuantidadeTotalImagens
        {
            get
            {
                int quantidadeTotalImagens = 0;
                foreach (DirectoryInfo diretorio in this._diretoriosPlataformasOrigem)
                {
                    quantidadeTotalImagens = quantidadeTotalImagens + diretorio.GetFiles("*.jpg").Length;
                }

                return quantidadeTotalImagens;
            }
        }

        public int TotalPlataformas
        {
            get
            {
                return this._diretoriosPlataformasOrigem.Length;
            }
        }

        public ArquivoCopiado CallbackArquivoCopiado
        {
            get { return _callbackArquivoCopiado; }
            set { this._callbackArquivoCopiado = value; }
        }

        public int TotalImagensCopiadas
        {
            get { return this._totalImagensCopiadas; }
        }

        public int TotalImagensErroCopia
        {
            get { return this._totalImagensErroCopia; }
        }

        public int TotalImagensForaResolucao
        {
            get { return this._totalImagensForaResolucao; }
        }

        #endregion

        #region Construtor/Destrutor

        /// <summary>
        /// Creates both directories when missing and lists the platform subfolders only once, here;
        /// folders added under the source afterwards are seen neither by SeparaImagens nor by the
        /// counts.
        /// </summary>
        public MD_OrganizaArquivos(string caminhoDiretorioOrigem, string caminhoDiretorioDestino, string caminhoCompletoArquivoLog)
        {
            this._diretorioOrigem = new DirectoryInfo(caminhoDiretorioOrigem);
            if (!this._diretorioOrigem.Exists)
            {
                this._diretorioOrigem.Create();
            }

            this._diretoriosPlataformasOrigem = this._diretorioOrigem.GetDirectories();
            this._diretorioDestino = new DirectoryInfo(caminhoDiretorioDestino);
            if (!this._diretorioDestino.Exists)
            {
                this._diretorioDestino.Create();
            }

            this._log = new Fenvivik_Log(caminhoCompletoArquivoLog, 15, true);
        }

        #endregion

        #region Métodos

        #region Métodos Privados

        /// <summary>
        /// Returns the part of the name before the first '~', or before the first '.' when there is
        /// none: "a12~3.jpg" and "a12.jpg" both give "a12", so related images end up in the same
        /// destination folder.
        /// </summary>
        private string SeparaNomeArquivoCalculo(string nomeImagem)
        {
            string imagemCalculo;
            if (nomeImagem.Contains(SEPARADOR_ORDENACAO))
            {
                imagemCalculo = nomeImagem.Substring(0, nomeImagem.IndexOf(SEPARADOR_ORDENACAO));
            }
            else
            {
                imagemCalculo = nomeImagem.Substring(0, nomeImagem.IndexOf(SEPARADOR_EXTENSAO));
            }

            return imagemCalculo;
        }

        /// <summary>
        /// The second character of the file name picks the screen area, e.g. "xp01.jpg" gives 'p'
        /// and is held to the Android image-panel limit; a size equal to the limit passes because
        /// only a strictly larger height or width fails.
        /// </summary>
        private bool VerificaResolucaoAndroid(string nomeArquivo, Image imagem, ref string mensagemRetorno)
        {
            switch (nomeArquivo[1])
            {
                // Lista de Produtos
                case Locais.LISTA_PRODUTOS:
                    if (imagem.Height > Resolucoes.Android.ListaProdutos.VERTICAL || imagem.Width > Resolucoes.Android.ListaProdutos.HORIZONTAL)
                    {
                        mensagemRetorno = "O tamanho está acima do permitido. Altura: " + Resolucoes.Android.ListaProdutos.VERTICAL + " Largura: " + Resolucoes.Android.ListaProdutos.HORIZONTAL;
                        return false;
                    }

                    break;

                // Miniaturas
                case Locais.LISTA_MINIATURAS:
                    mensagemRetorno = "O sistema em android não tem o módulo de miniaturas.";
                    return false;

                // Painel de Imagens
                case Locais.PAINEL_IMAGENS:
                    if (imagem.Height > Resolucoes.Android.ModuloImagens.VERTICAL || imagem.Width > Resolucoes.Android.ModuloImagens.HORIZONTAL)
                    {
                        mensagemRetorno = "O tamanho está acima do permitido. Altura: " + Resolucoes.Android.ModuloImagens.VERTICAL + " Largura: " + Resolucoes.Android.ModuloImagens.HORIZONTAL;
                        return false;
                    }

                    break;

                default:
                    mensagemRetorno = "O tipo da aplicação da imagem é desconhecido.";
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Same scheme as the Android check, but here the product list is the unsupported area and
        /// miniatures have a limit.
        /// </summary>
        private bool VerificaResolucaoWindows(string nomeArquivo, Image imagem, ref string mensagemRetorno)
        {
            switch (nomeArquivo[1])
            {
                // Lista de Produtos
                case Locais.LISTA_PRODUTOS:
                    mensagemRetorno = "O sistema em Windows não tem o módulo de lista de produtos.";
                    return false;

                // Miniaturas
                case Locais.LISTA_MINIATURAS:
                    if (imagem.Height > Resolucoes.Windows.ListaMiniaturas.VERTICAL || imagem.Width > Resolucoes.Windows.ListaMiniaturas.HORIZONTAL)
                    {
                        mensagemRetorno = "O tamanho está acima do permitido. Altura: " + Resolucoes.Windows.ListaMiniaturas.VERTICAL + " Largura: " + Resolucoes.Windows.ListaMiniaturas.HORIZONTAL;
                        return false;
                    }

                    break;

                // Painel de Imagens
                case Locais.PAINEL_IMAGENS:
                    if (imagem.Height > Resolucoes.Windows.ModuloImagens.VERTICAL || imagem.Width > Resolucoes.Windows.ModuloImagens.HORIZONTAL)
                    {
                        mensagemRetorno = "O tamanho está acima do permitido. Altura: " + Resolucoes.Windows.ModuloImagens.VERTICAL + " Largura: " + Resolucoes.Windows.ModuloImagens.HORIZONTAL;
                        return false;
                    }

                    break;

                default:
                    mensagemRetorno = "O tipo da aplicação da imagem é desconhecido.";
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Same scheme as the Windows check, with the smallest limits of the three platforms.
        /// </summary>
        private bool VerificaResolucaoWindowsHandheld(string nomeArquivo, Image imagem, ref string mensagemRetorno)
        {
            switch (nomeArquivo[1])
            {

                // Lista de Produtos
                case Locais.LISTA_PRODUTOS:
                    mensagemRetorno = "O sistema em Windows Handheld não tem o módulo de lista de produtos.";
                    return false;

                // Miniaturas
                case Locais.LISTA_MINIATURAS:
                    if (imagem.Height > Resolucoes.WindowsHandheld.ListaMiniaturas.VERTICAL || imagem.Width > Resolucoes.WindowsHandheld.ListaMiniaturas.HORIZONTAL)
                    {
                        mensagemRetorno = "O tamanho está acima do permitido. Altura: " + Resolucoes.WindowsHandheld.ListaMiniaturas.VERTICAL + " Largura: " + Resolucoes.WindowsHandheld.ListaMiniaturas.HORIZONTAL;
                        return false;
                    }

                    break;

                // Painel de Imagens
                case Locais.PAINEL_IMAGENS:
                    if (imagem.Height > Resolucoes.WindowsHandheld.ModuloImagens.VERTICAL || imagem.Width > Resolucoes.WindowsHandheld.ModuloImagens.HORIZONTAL)
                    {
                        mensagemRetorno = "O tamanho está acima do permitido. Altura: " + Resolucoes.WindowsHandheld.ModuloImagens.VERTICAL + " Largura: " + Resolucoes.WindowsHandheld.ModuloImagens.HORIZONTAL;
                        return false;
                    }

                    break;

                default:
                    mensagemRetorno = "O tipo da aplicação da imagem é desconhecido.";
                    return false;
            }

            return true;
        }

        private bool VerificaResolucao(string nomePlataforma, FileInfo arquivoImagem, ref string mensagemRetorno)
        {
            // Image.FromFile keeps the file locked until it is disposed, so the image is released
            // once the checks are done.
            // A file that is no image is rejected like the others.
            Image imagem;
            try
            {
                imagem = Image.FromFile(arquivoImagem.FullName);
            }
            catch (Exception ex)
            {
                mensagemRetorno = "Arquivo de imagem inválido. " + ex.Message;
                return false;
            }
            bool resolucaoValida;

            // The match on the folder name is exact and case-sensitive, so a folder named "and"
            // falls to the default and every file in it is rejected.
            switch (nomePlataforma)
            {
                case Plataformas.ANDROID:
                    resolucaoValida = VerificaResolucaoAndroid(arquivoImagem.Name, imagem, ref mensagemRetorno);
                    break;

                case Plataformas.WINDOWS:
                    resolucaoValida = VerificaResolucaoWindows(arquivoImagem.Name, imagem, ref mensagemRetorno);
                    break;

                case Plataformas.WINDOWS_HANDHELD:
                    resolucaoValida = VerificaResolucaoWindowsHandheld(arquivoImagem.Name, imagem, ref mensagemRetorno);
                    break;

                default:
                    mensagemRetorno = "Plataforma desconhecida.";
                    resolucaoValida = false;
                    break;
            }

            imagem.Dispose();
            return resolucaoValida;
        }

        /// <summary>
        /// Handles one platform: it reports the file count first, then for each JPEG either logs
        /// and counts a size rejection, which raises no callback, or copies the file. A progress
        /// display counting ArquivoCopiado and ErroNaCopia against the reported total therefore
        /// ends short by the number of rejected files.
        /// </summary>
        private void SeparaImagensPlataforma(DirectoryInfo diretorioPlataforma)
        {
            FileInfo[] arquivosImagensPlataforma = diretorioPlataforma.GetFiles("*.jpg");

            this.FazCallback(EN_TiposCallback.TotalArquivosPlataformaAtual, arquivosImagensPlataforma.Length);

            string mensagemRetorno;
            DirectoryInfo diretorioDestinoImagem;
            string nomeDiretorioCalculo;

            foreach (FileInfo arquivoImagem in arquivosImagensPlataforma)
            {
                // The ref parameter needs an assigned value, and resetting it per file keeps the
                // previous image's message out of this entry.
                mensagemRetorno = "";
                if (!VerificaResolucao(diretorioPlataforma.Name, arquivoImagem, ref mensagemRetorno))
                {
                    this._totalImagensForaResolucao++;
                    // PadRight(18) pads names such as "Windows Handheld" (16 characters) so the
                    // error text starts in the same column of the log.
                    this._log.EscreveLog(ObtemNomePlataforma(diretorioPlataforma.Name).PadRight(18) + ": Arquivo " + arquivoImagem.FullName + ". Erro: " + mensagemRetorno);
                    continue;
                }

                nomeDiretorioCalculo = Fenvivik_OtimizaArmazenamentoArquivos.ObtemDiretorio(SeparaNomeArquivoCalculo(arquivoImagem.Name));
                // The target is destination\<platform folder name>\<folder for the base name>, so
                // each platform keeps its own tree.
                diretorioDestinoImagem = new DirectoryInfo(this._diretorioDestino.FullName + SEPARADOR_DIRETORIOS + diretorioPlataforma.Name + SEPARADOR_DIRETORIOS + nomeDiretorioCalculo);
                // Files sharing a base name reuse the folder created for the first of them.
                if (!diretorioDestinoImagem.Exists)
                {
                    diretorioDestinoImagem.Create();
                }

                try
                {
                    // FileInfo.CopyTo without overwrite throws when the target exists; that case
                    // and any other IO failure are counted and reported as ErroNaCopia, and the
                    // loop moves on to the next file.
                    arquivoImagem.CopyTo(diretorioDestinoImagem.FullName + arquivoImagem.Name);
                    this._totalImagensCopiadas++;
                    this.FazCallback(EN_TiposCallback.ArquivoCopiado, arquivoImagem.Name);
                }
                catch (Exception ex)
                {
                    this._totalImagensErroCopia++;
                    this._log.EscreveLog("Plataforma " + ObtemNomePlataforma(diretorioPlataforma.Name) + ": Não foi possível copiar a imagem " + arquivoImagem.FullName + ". Erro: " + ex.Message);
                    this.FazCallback(EN_TiposCallback.ErroNaCopia, arquivoImagem.Name);
                }
            }
        }

        /// <summary>
        /// Maximum sizes in pixels per platform and screen area; VERTICAL is compared with Height
        /// and HORIZONTAL with Width, e.g. an Android panel image 720 wide and 960 tall passes, 721
        /// wide fails.
        /// </summary>
        internal class Resolucoes
        {
            internal class Android
            {
                internal class ListaProdutos
                {
                    public const int VERTICAL = 150;
                    public const int HORIZONTAL = 150;
                }

                internal class ModuloImagens
                {
                    public const int VERTICAL = 960;
                    public const int HORIZONTAL = 720;
                }
            }

            internal class Windows
            {
                internal class ListaMiniaturas
                {
                    public const int VERTICAL = 100;
                    public const int HORIZONTAL = 100;
                }

                internal class ModuloImagens
                {
                    public const int VERTICAL = 492;
                    public const int HORIZONTAL = 551;
                }
            }

            internal class WindowsHandheld
            {
                internal class ListaMiniaturas
                {
                    public const int VERTICAL = 35;
                    public const int HORIZONTAL = 35;
                }

                internal class ModuloImagens
                {
                    public const int VERTICAL = 198;
                    public const int HORIZONTAL = 240;
                }
            }
        }

        /// <summary>
        /// Values of the second character of an image file name; any other character fails the
        /// checks as an unknown application.
        /// </summary>
        internal class Locais
        {
            public const char LISTA_PRODUTOS = 'l';
            public const char LISTA_MINIATURAS = 'm';
            public const char PAINEL_IMAGENS = 'p';
        }

        /// <summary>
        /// Exact names expected for the platform subfolders of the source directory.
        /// </summary>
        internal class Plataformas
        {
            public const string WINDOWS = "WIN";
            public const string WINDOWS_HANDHELD = "WHH";
            public const string ANDROID = "AND";
        }

        #endregion

        #region Métodos Públicos

        /// <summary>
        /// Each call deletes the previous output and resets the counters, so the totals describe
        /// only the latest run over the platform list fixed by the constructor.
        /// </summary>
        public void SeparaImagens()
        {
            this._log.EscreveLog(string.Empty.PadRight(90, '*'));
            this._log.EscreveLog("Iniciada a importação de imagens");

            // The constructor created this directory, but it may have been removed since; only
            // subdirectories are deleted, so files lying directly in the destination remain.
            if (_diretorioDestino.Exists)
            {
                this.FazCallback(EN_TiposCallback.LimpandoDiretorioDestino, null);

                DirectoryInfo[] diretorios = _diretorioDestino.GetDirectories();
                foreach (DirectoryInfo diretorio in diretorios)
                {
                    diretorio.Delete(true);
                }
            }
            else
            {
                _diretorioDestino.Create();
            }

            this._totalImagensCopiadas = 0;
            this._totalImagensErroCopia = 0;
            this._totalImagensForaResolucao = 0;

            foreach (DirectoryInfo diretorioPlataforma in this._diretoriosPlataformasOrigem)
            {
                this.FazCallback(EN_TiposCallback.NovaPlataformaIniciada, ObtemNomePlataforma(diretorioPlataforma.Name));
                this.SeparaImagensPlataforma(diretorioPlataforma);
            }

            this._log.EscreveLog("Finalizada a rotina de importação de imagens.");
        }

        #endregion

        #region Métodos Estáticos

        /// <summary>
        /// Gives the display name for logs and callbacks; unknown codes yield "Nenhum" instead of
        /// failing.
        /// </summary>
        private static string ObtemNomePlataforma(string codigo)
        {
            switch (codigo)
            {
                case Plataformas.ANDROID:
                    return "Android";

                case Plataformas.WINDOWS:
                    return "Windows";

                case Plataformas.WINDOWS_HANDHELD:
                    return "Windows Handheld";

                default:
                    return "Nenhum";
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// Invokes the delegate synchronously on the caller's thread and does nothing when no
        /// callback was set.
        /// </summary>
        private void FazCallback(EN_TiposCallback tipo, object valor)
        {
            if (this._callbackArquivoCopiado != null)
            {
                this._callbackArquivoCopiado(tipo, valor);
            }
        }
    }
}
