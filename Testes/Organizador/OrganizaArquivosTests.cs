/*
 * Drives MD_OrganizaArquivos, which copies JPEG files from the AND, WIN and WHH subfolders of an
 * origin into a destination and logs the ones it skips. It also covers Fenvivik_Log's cleanup of
 * old log files. Each test builds images of chosen sizes with Jpeg, runs SeparaImagens, and checks
 * the counters, the copied paths and the log text. Expected copy locations come from Copiada,
 * which uses the same ObtemDiretorio as the code under test, so the tests follow its folder layout
 * without hardcoding it.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Landix;
using System.Linq;
using Modelo;
using Xunit;

namespace Testes.Organizador
{
    public class OrganizaArquivosTests : IDisposable
    {
        /// <summary>
        /// Origem, Destino and the log path all sit under this root, so one recursive delete in
        /// Dispose cleans everything up.
        /// </summary>
        private readonly string _raiz = Path.Combine(Path.GetTempPath(), "organiza_" + Guid.NewGuid().ToString("N"));
        private string Origem { get { return Path.Combine(_raiz, "origem"); } }
        private string Destino { get { return Path.Combine(_raiz, "destino"); } }
        private string Log { get { return Path.Combine(_raiz, "log", "dia.log"); } }

        public void Dispose()
        {
            // The check is needed because the root is never created up front; without it, a test
            // that writes nothing would make Delete throw.
            if (Directory.Exists(_raiz)) Directory.Delete(_raiz, true);
        }

        /// <summary>
        /// Saves a blank bitmap of the given size as a JPEG, creating the folder first. It is
        /// internal so PrincipalTests can reuse it, and only its dimensions matter to the
        /// resolution checks.
        /// </summary>
        internal static void Jpeg(string pasta, string nome, int largura, int altura)
        {
            Directory.CreateDirectory(pasta);
            using (Bitmap imagem = new Bitmap(largura, altura))
            {
                imagem.Save(Path.Combine(pasta, nome), ImageFormat.Jpeg);
            }
        }

        private string Copiada(string plataforma, string chave, string nome)
        {
            // Any trailing backslash from ObtemDiretorio is trimmed before Path.Combine. For
            // example, key "al1" gives Destino, then AND, then the folder for al1, then al1.jpg.
            return Path.Combine(Destino, plataforma, Fenvivik_OtimizaArmazenamentoArquivos.ObtemDiretorio(chave).TrimEnd('\\'), nome);
        }

        private MD_OrganizaArquivos Separa()
        {
            MD_OrganizaArquivos organiza = new MD_OrganizaArquivos(Origem, Destino, Log);
            organiza.SeparaImagens();
            return organiza;
        }

        [Fact]
        public void SeparaImagensCopiaAsBoasEContaELogaAsOutras()
        {
            // Four images fit their limits and are copied: al1, ap2, wm4 and hm6. al3 and wp5 are
            // one pixel too wide, and xp8 sits in an unknown platform folder, which makes the
            // count of 3 out of resolution. hp7 fits but fails to copy, so 4 + 1 + 3 = 8.
            Jpeg(Path.Combine(Origem, "AND"), "al1.jpg", 150, 150);
            Jpeg(Path.Combine(Origem, "AND"), "ap2.jpg", 720, 960);
            Jpeg(Path.Combine(Origem, "AND"), "al3.jpg", 151, 10);
            Jpeg(Path.Combine(Origem, "WIN"), "wm4.jpg", 100, 100);
            Jpeg(Path.Combine(Origem, "WIN"), "wp5.jpg", 552, 10);
            Jpeg(Path.Combine(Origem, "WHH"), "hm6.jpg", 35, 35);
            Jpeg(Path.Combine(Origem, "WHH"), "hp7.jpg", 240, 198);
            Jpeg(Path.Combine(Origem, "XYZ"), "xp8.jpg", 10, 10);
            // This leftover folder in the destination must be gone after the run, as asserted
            // below.
            Directory.CreateDirectory(Path.Combine(Destino, "antigo"));

            MD_OrganizaArquivos organiza = new MD_OrganizaArquivos(Origem, Destino, Log);
            int erros = 0;
            // The callback fires with NovaPlataformaIniciada and the platform's display name when
            // a platform starts. Planting hp7.jpg in its destination at that moment makes that
            // copy fail and raises ErroNaCopia exactly once.
            organiza.CallbackArquivoCopiado = delegate (MD_OrganizaArquivos.EN_TiposCallback tipo, object valor)
            {
                // um hp7.jpg ja no destino faz a copia falhar
                if (tipo == MD_OrganizaArquivos.EN_TiposCallback.NovaPlataformaIniciada && (string)valor == "Windows Handheld")
                    Jpeg(Path.GetDirectoryName(Copiada("WHH", "hp7", "hp7.jpg")), "hp7.jpg", 1, 1);
                if (tipo == MD_OrganizaArquivos.EN_TiposCallback.ErroNaCopia) erros++;
            };
            organiza.SeparaImagens();

            Assert.Equal(8, organiza.QuantidadeTotalImagens);
            Assert.Equal(4, organiza.TotalImagensCopiadas);
            Assert.Equal(1, organiza.TotalImagensErroCopia);
            Assert.Equal(3, organiza.TotalImagensForaResolucao);
            Assert.Equal(1, erros);
            Assert.True(File.Exists(Copiada("AND", "al1", "al1.jpg")));
            Assert.True(File.Exists(Copiada("AND", "ap2", "ap2.jpg")));
            Assert.True(File.Exists(Copiada("WIN", "wm4", "wm4.jpg")));
            Assert.True(File.Exists(Copiada("WHH", "hm6", "hm6.jpg")));
            // There are five JPEGs: the four copies plus the 1x1 hp7.jpg planted by the callback,
            // which the failed copy leaves in place.
            Assert.Equal(5, Directory.GetFiles(Destino, "*.jpg", SearchOption.AllDirectories).Length);
            Assert.False(Directory.Exists(Path.Combine(Destino, "antigo")));

            string log = File.ReadAllText(Log);
            // The platform labels are padded to a fixed width, so the spacing inside these
            // expected strings must match exactly.
            Assert.Contains("Android           : Arquivo " + Path.Combine(Origem, "AND", "al3.jpg"), log);
            Assert.Contains("Windows           : Arquivo " + Path.Combine(Origem, "WIN", "wp5.jpg"), log);
            Assert.Contains("Nenhum            : Arquivo " + Path.Combine(Origem, "XYZ", "xp8.jpg") + ". Erro: Plataforma desconhecida.", log);
            Assert.Contains("Plataforma Windows Handheld: Não foi possível copiar a imagem " + Path.Combine(Origem, "WHH", "hp7.jpg"), log);
            Assert.Contains("Finalizada a rotina de importação de imagens.", log);
        }

        [Fact]
        public void UmArquivoQueNaoEImagemELogadoEAImportacaoSegue()
        {
            // al1.jpg holds text, not an image. It is logged as invalid and counted with the
            // out-of-resolution files, while al2 and wm3 still copy.
            Directory.CreateDirectory(Path.Combine(Origem, "AND"));
            File.WriteAllText(Path.Combine(Origem, "AND", "al1.jpg"), "texto");
            Jpeg(Path.Combine(Origem, "AND"), "al2.jpg", 1, 1);
            Jpeg(Path.Combine(Origem, "WIN"), "wm3.jpg", 1, 1);

            MD_OrganizaArquivos organiza = Separa();

            Assert.Equal(2, organiza.TotalImagensCopiadas);
            Assert.Equal(1, organiza.TotalImagensForaResolucao);
            Assert.Contains("Android           : Arquivo " + Path.Combine(Origem, "AND", "al1.jpg") + ". Erro: Arquivo de imagem inválido.", File.ReadAllText(Log));
        }

        [Fact]
        public void CadaPlataformaAceitaSoSeusTiposDeArquivo()
        {
            // Each platform folder gets one 1x1 image for each of the letters l, m, p and x, used
            // as the name's second character. The expected result shows that AND takes only l and
            // p, WIN and WHH take only m and p, and x is never copied.
            foreach (string plataforma in new[] { "AND", "WIN", "WHH" })
                foreach (char tipo in "lmpx")
                    Jpeg(Path.Combine(Origem, plataforma), "a" + tipo + "1.jpg", 1, 1);

            Separa();

            // Walking up two directories from each copy reaches the platform folder, which holds
            // only when the key folder is a single level; the result is platform plus "/" plus
            // file name.
            string[] copiadas = Directory.GetFiles(Destino, "*.jpg", SearchOption.AllDirectories)
                .Select(f => Path.GetFileName(Path.GetDirectoryName(Path.GetDirectoryName(f))) + "/" + Path.GetFileName(f))
                .OrderBy(f => f).ToArray();
            Assert.Equal(new[] { "AND/al1.jpg", "AND/ap1.jpg", "WHH/am1.jpg", "WHH/ap1.jpg", "WIN/am1.jpg", "WIN/ap1.jpg" }, copiadas);
        }

        /// <summary>
        /// Each row gives the largest accepted size for a platform and type. The image one pixel
        /// wider and the one one pixel taller must both be rejected, so 1 is copied and 2 are
        /// refused; for WIN 'p', 551x492 copies while 552x492 and 551x493 do not.
        /// </summary>
        [Theory]
        [InlineData("AND", 'l', 150, 150)]
        [InlineData("AND", 'p', 720, 960)]
        [InlineData("WIN", 'm', 100, 100)]
        [InlineData("WIN", 'p', 551, 492)]
        [InlineData("WHH", 'm', 35, 35)]
        [InlineData("WHH", 'p', 240, 198)]
        public void OLimiteDeTamanhoEInclusivo(string plataforma, char tipo, int largura, int altura)
        {
            string pasta = Path.Combine(Origem, plataforma);
            Jpeg(pasta, "a" + tipo + "1.jpg", largura, altura);
            Jpeg(pasta, "a" + tipo + "2.jpg", largura + 1, altura);
            Jpeg(pasta, "a" + tipo + "3.jpg", largura, altura + 1);

            MD_OrganizaArquivos organiza = Separa();

            Assert.Equal(1, organiza.TotalImagensCopiadas);
            Assert.Equal(2, organiza.TotalImagensForaResolucao);
            Assert.True(File.Exists(Copiada(plataforma, "a" + tipo + "1", "a" + tipo + "1.jpg")));
        }

        [Fact]
        public void AChaveDaPastaEOQueVemAntesDoTilOuDoPonto()
        {
            string pasta = Path.Combine(Origem, "AND");
            // All three names must land in the al10 folder. For al10~3.x.jpg this means the key is
            // cut at the '~', which comes before the first '.'.
            Jpeg(pasta, "al10.jpg", 1, 1);
            Jpeg(pasta, "al10~2.jpg", 1, 1);
            Jpeg(pasta, "al10~3.x.jpg", 1, 1);

            Separa();

            foreach (string nome in new[] { "al10.jpg", "al10~2.jpg", "al10~3.x.jpg" })
                Assert.True(File.Exists(Copiada("AND", "al10", nome)), nome);
        }

        [Fact]
        public void OLogDataAsLinhasEApagaOsLogsVizinhosAntigos()
        {
            string pasta = Path.GetDirectoryName(Log);
            Directory.CreateDirectory(pasta);
            string velho = Path.Combine(pasta, "velho.log"), recente = Path.Combine(pasta, "recente.log"), outro = Path.Combine(pasta, "velho.txt");
            // velho.log and velho.txt are 16 days old and recente.log is 14. With the 15 passed
            // below, only velho.log is removed: the .txt survives despite its age and the newer
            // .log stays.
            foreach (string arquivo in new[] { velho, recente, outro }) File.WriteAllText(arquivo, "");
            File.SetLastWriteTime(velho, DateTime.Now.AddDays(-16));
            File.SetLastWriteTime(outro, DateTime.Now.AddDays(-16));
            File.SetLastWriteTime(recente, DateTime.Now.AddDays(-14));

            new Fenvivik_Log(Log, 15, true).EscreveLog("linha");

            Assert.False(File.Exists(velho));
            Assert.True(File.Exists(recente));
            Assert.True(File.Exists(outro));
            // Each line must start with a two-digit/two-digit/four-digit date and a time, then a
            // space and the text; the pattern accepts either line ending.
            Assert.Matches(@"^\d\d/\d\d/\d{4} \d\d:\d\d:\d\d linha\r?\n$", File.ReadAllText(Log));
        }
    }
}
