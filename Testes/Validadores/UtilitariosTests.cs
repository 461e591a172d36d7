/*
 * Checks string and file helpers: Parser splitting command lines, Utils hex and RC4 conversions,
 * and Ldx_Diretorio and Ldx_File on a temporary folder for each test, including extracting an
 * image from a .resources file. Only the tests that need the folder create it, and Dispose removes
 * it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Landix;
using System.Resources;
using ralraro;
using Xunit;

namespace Testes.Validadores
{
    public class UtilitariosTests : IDisposable
    {
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), "utilitarios_" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            // Some tests never create the folder, hence the check.
            if (Directory.Exists(_pasta)) Directory.Delete(_pasta, true);
        }

        [Fact]
        public void ParserSeparaComandoComArgumentosEntreAspas()
        {
            // Runs of spaces separate tokens, quotes keep one token whole with its spaces, and
            // backslashes are kept as they are.
            Assert.Equal(new[] { "copy", "C:\\meus arquivos\\a.txt", "12", "x" },
                Parser.GetCommand("  copy \"C:\\meus arquivos\\a.txt\"   12 x "));

            string linha = "\"dois termos\" resto da linha";
            Assert.Equal("dois termos", Parser.GetToken(ref linha));
            Assert.Equal("resto da linha", linha);
            // An empty quoted pair yields no token.
            Assert.Equal(new[] { "a", "b" }, Parser.GetCommand("\"\" a b"));
            Assert.Equal(12, Parser.GetCommand("1 2 3 4 5 6 7 8 9 10 11 12").Length);

            Assert.True(Parser.IsInteger("0123"));
            // Only plain digits count: a leading zero passes, while a sign, a decimal point or an
            // empty string fails.
            Assert.False(Parser.IsInteger("-1"));
            Assert.False(Parser.IsInteger("1.5"));
            Assert.False(Parser.IsInteger(""));
        }

        [Fact]
        public void HexEStrVoltamAoTexto()
        {
            // Each character becomes one byte written as two uppercase hex digits, so 'á' is the
            // single byte E1 rather than a two-byte sequence.
            Assert.Equal("4F6CE1", Utils.Str2Hex("Olá"));
            Assert.Equal("Olá", Utils.Hex2Str("4F6CE1"));
            Assert.Equal("Olá", Utils.Hex2Str(Utils.Str2Hex("Olá")));
        }

        [Fact]
        public void RC4CifraEDecifraComAMesmaChave()
        {
            string cifrado = Utils.RC4StrCrypt("chave", "Texto de ação 123");

            Assert.NotEqual("Texto de ação 123", cifrado);
            // Enciphering a second time with the same key gives back the text.
            Assert.Equal("Texto de ação 123", Utils.RC4StrCrypt("chave", cifrado));
        }

        [Fact]
        public void DiretorioCriaListaEApagaArquivos()
        {
            Assert.False(Ldx_Diretorio.Existe(_pasta));
            Assert.True(Ldx_Diretorio.Cria_Se_Nao_Existe(_pasta));
            // A folder that already exists still counts as success.
            Assert.True(Ldx_Diretorio.Cria_Se_Nao_Existe(_pasta));
            Assert.False(Ldx_Diretorio.ExisteFiles(_pasta));

            File.WriteAllText(Path.Combine(_pasta, "a.txt"), "a");
            File.WriteAllText(Path.Combine(_pasta, "b.log"), "b");
            Assert.True(Ldx_Diretorio.ExisteFiles(_pasta, "*.txt"));
            Assert.Equal(2, Ldx_Diretorio.GetFiles(_pasta).Length);

            // Only files matching the pattern are deleted; without a pattern, every file goes.
            Assert.True(Ldx_Diretorio.DeletaFiles(_pasta, "*.txt"));
            Assert.Equal(new[] { Path.Combine(_pasta, "b.log") }, Ldx_Diretorio.GetFiles(_pasta, "*.*"));
            Assert.True(Ldx_Diretorio.DeletaFiles(_pasta));
            Assert.False(Ldx_Diretorio.ExisteFiles(_pasta));
        }

        [Fact]
        public void ArquivoExisteCopiaEDeleta()
        {
            Directory.CreateDirectory(_pasta);
            string origem = Path.Combine(_pasta, "a.txt"), copia = Path.Combine(_pasta, "b.txt");
            File.WriteAllText(origem, "a");

            Assert.True(Ldx_File.Copia(origem, copia, false));
            Assert.True(Ldx_File.Existe(copia));
            // With overwrite off, an existing target makes Copia throw IOException rather than
            // return false.
            Assert.Throws<IOException>(() => Ldx_File.Copia(origem, copia, false));
            Assert.True(Ldx_File.Copia(origem, copia, true));

            Assert.True(Ldx_File.Deleta(copia));
            Assert.False(Ldx_File.Existe(copia));
            // Deleting a file that is already gone still returns true.
            Assert.True(Ldx_File.Deleta(copia));
        }

        [Fact]
        public void ExtrairImagemResourceGravaAImagemOuDevolveOErro()
        {
            Directory.CreateDirectory(_pasta);
            using (Bitmap imagem = new Bitmap(3, 2))
            using (ResourceWriter escritor = new ResourceWriter(Path.Combine(_pasta, "Imagens.resources")))
            {
                // The writer must be disposed before the manager opens the file, because that is
                // when the resources are written out.
                escritor.AddResource("logo", imagem);
            }
            ResourceManager recursos = ResourceManager.CreateFileBasedResourceManager("Imagens", _pasta, null);
            string saida = Path.Combine(_pasta, "logo.png"), erro = "";

            Assert.True(Ldx_File.ExtrairImagemResource(recursos, "logo", saida, ImageFormat.Png, ref erro));
            // Image.FromFile holds the file open until the image is disposed, so the using
            // releases it.
            using (Image lida = Image.FromFile(saida))
                Assert.Equal(new Size(3, 2), lida.Size);

            Assert.False(Ldx_File.ExtrairImagemResource(recursos, "nenhum", saida, ImageFormat.Png, ref erro));
            // A missing resource returns false and leaves a message in erro.
            Assert.NotEqual("", erro);
            // Releasing the manager closes Imagens.resources, so Dispose can delete the folder.
            recursos.ReleaseAllResources();
        }
    }
}
