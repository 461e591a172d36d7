/*
 * Exercises the static wrappers in the ralraro namespace (Utils, LME, MMC, Ras, Upgrade, Win32),
 * each through one round trip inside a per-instance temporary folder. xUnit creates a new class
 * instance for every test, so the constructor makes a fresh folder and Dispose removes it
 * afterwards. Each test writes its inputs into that folder and calls the wrappers in the order
 * they need: open a handle, set or send, close, then reopen and read back. It then asserts that
 * the read-back values equal what went in.
 */
using System;
using System.IO;
using System.Threading;
using ralraro;
using Xunit;

namespace Testes.Nativos
{
    public class NativosTests : IDisposable
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens, so every instance gets a distinct
        /// folder name under the system temp path.
        /// </summary>
        private readonly string _pasta = Path.Combine(Path.GetTempPath(), "nativos_" + Guid.NewGuid().ToString("N"));

        public NativosTests()
        {
            Directory.CreateDirectory(_pasta);
        }

        public void Dispose()
        {
            // The recursive delete also removes the files and subfolders the tests create, such as
            // "saida"; Directory.Delete throws if the folder is already gone.
            Directory.Delete(_pasta, true);
        }

        [Fact]
        public void UtilsCifraDecifraECompara()
        {
            // Encrypting with key 10 must change the text, and decrypting with the same key must
            // restore it exactly, including the non-ASCII "ç".
            string cifrada = Utils.ldxstrcrypt(10, "senha ç 123");
            Assert.NotEqual("senha ç 123", cifrada);
            Assert.Equal("senha ç 123", Utils.ldxstrdecrypt(10, cifrada));

            // The hash from passwdcrypt must be accepted by passwdcmp for the same password and
            // rejected for a different one.
            string hash = Utils.passwdcrypt("segredo");
            Assert.True(Utils.passwdcmp("segredo", hash));
            Assert.False(Utils.passwdcmp("outro", hash));
        }

        [Fact]
        public void LmeGravaELeEnvelopeComSlotEObjeto()
        {
            string envelope = Path.Combine(_pasta, "msg.lme");
            string anexo = Path.Combine(_pasta, "anexo.txt");
            File.WriteAllText(anexo, "conteúdo");
            // h starts at 0 and is passed by ref to every LME call. lme_rewrite fills it, and
            // lme_close must run before lme_reset reopens the file into the same variable.
            int h = 0;
            Assert.True(LME.lme_rewrite(ref h, envelope));
            LME.lme_set_from(ref h, "vendedor");
            LME.lme_set_subject(ref h, "pedido");
            // The TTL is set to the second, so the read-back comparison below needs the date exact
            // to the second.
            LME.lme_set_ttl_date(ref h, new DateTime(2030, 1, 2, 3, 4, 5));
            LME.lme_set_slot(ref h, "cliente", "42");
            Assert.True(LME.lme_obj_add(ref h, anexo, "text/plain"));
            LME.lme_close(ref h);

            Assert.True(LME.lme_islme(envelope));
            Assert.True(LME.lme_reset(ref h, envelope));
            Assert.Equal("vendedor", LME.lme_get_from(ref h));
            Assert.Equal("pedido", LME.lme_get_subject(ref h));
            Assert.Equal(new DateTime(2030, 1, 2, 3, 4, 5), LME.lme_get_ttl_date(ref h));
            Assert.Equal(1, LME.lme_slot_get_count(ref h));
            Assert.Equal("42", LME.lme_slot_get_value_bykey(ref h, "cliente"));
            // Attachments are indexed from 0, and the stored filename is the bare name without the
            // temp folder path.
            Assert.Equal("anexo.txt", LME.lme_obj_get_filename(ref h, 0));
            Assert.Equal("text/plain", LME.lme_obj_get_mimetype(ref h, 0));
            // The "saida" target does not exist yet; the check after close expects the attachment
            // inside it under its original name.
            Assert.True(LME.lme_obj_extract_all(ref h, Path.Combine(_pasta, "saida")));
            LME.lme_close(ref h);
            Assert.Equal("conteúdo", File.ReadAllText(Path.Combine(_pasta, "saida", "anexo.txt")));
        }

        [Fact]
        public void LmeSemDatasDaDataVazia()
        {
            // An envelope of the stand-in's format with a subject only: the library gives no dates.
            string envelope = Path.Combine(_pasta, "semdata.lme");
            // Written by hand rather than through lme_rewrite, so no create or TTL date is ever
            // set, and both getters must return DateTime.MinValue.
            File.WriteAllText(envelope, "#LME lmmcwin32-stand-in 1\nS 6\npedido\n");
            int h = 0;
            Assert.True(LME.lme_reset(ref h, envelope));
            Assert.Equal("pedido", LME.lme_get_subject(ref h));
            Assert.Equal(DateTime.MinValue, LME.lme_get_create_date(ref h));
            Assert.Equal(DateTime.MinValue, LME.lme_get_ttl_date(ref h));
            LME.lme_close(ref h);
        }

        [Fact]
        public void MmcEnviaERecebeArquivoPelaPastaRemota()
        {
            string remota = Path.Combine(_pasta, "servidor");
            Directory.CreateDirectory(remota);
            // The folder reaches the MMC calls only through this process-wide environment
            // variable, which the test does not reset afterwards.
            Environment.SetEnvironmentVariable("LMMC_PASTA_REMOTA", remota);
            string local = Path.Combine(_pasta, "carga.txt");
            File.WriteAllText(local, "linha 1\nlinha 2\n");

            // Calls go connect, login, the file operations, then quit and disconnect. findfirst
            // must report 1 for the single matching file, and findfilename reads it before
            // findclose.
            Assert.True(MMC.connect("127.0.0.1", "5000", "usuario"));
            Assert.True(MMC.login("usuario", "senha"));
            Assert.True(MMC.sendfile(local, MMC.ID_DIR_UPLOAD, "carga.txt"));
            Assert.Equal(1, MMC.findfirst(MMC.ID_DIR_UPLOAD, "*.txt"));
            Assert.Equal("carga.txt", MMC.findfilename());
            MMC.findclose();
            // The file is fetched under a second local name so filecmp can compare it with the
            // remote copy. The check after disconnect confirms that the content and line breaks
            // survived the round trip.
            Assert.True(MMC.getfile(MMC.ID_DIR_UPLOAD, "carga.txt", local + ".volta"));
            Assert.True(MMC.filecmp(local + ".volta", MMC.ID_DIR_UPLOAD, "carga.txt"));
            Assert.True(MMC.filedelete(MMC.ID_DIR_UPLOAD, "carga.txt"));
            Assert.False(MMC.fileexists(MMC.ID_DIR_UPLOAD, "carga.txt"));
            Assert.True(MMC.quit());
            MMC.disconnect();
            Assert.Equal("linha 1\nlinha 2\n", File.ReadAllText(local + ".volta"));
        }

        [Fact]
        public void RasConectaEDesconectaUmaEntrada()
        {
            // Both entry_change and connect signal success with 0; the empty fourth argument is
            // passed as it stands.
            Assert.Equal(0, Ras.entry_change("provedor", "usuario", "senha", "", "0800"));
            Assert.True(Ras.exists("provedor"));
            Assert.Equal(0, Ras.connect("provedor", "usuario", "senha", "", "0800"));
            Assert.Equal(0, Ras.disconnect());
        }

        [Fact]
        public void UpgradeRunappIniciaUmPrograma()
        {
            string marca = Path.Combine(_pasta, "rodou");
            // runapp must return nonzero. The program runs on its own, so the loop below polls up
            // to 50 times at 100 ms, about five seconds, for the marker file that touch creates.
            Assert.NotEqual(0u, Upgrade.runapp("/usr/bin/touch", marca));
            for (int i = 0; i < 50 && !File.Exists(marca); i++)
            {
                Thread.Sleep(100);
            }
            Assert.True(File.Exists(marca));
        }

        [Fact]
        public void Win32GuardaAHoraDadaParaOProcesso()
        {
            DateTime dada = new DateTime(2031, 5, 6, 7, 8, 9);
            Win32.SetSystemTime(dada);
            Win32.Sleep(10);
            // GetSystemTime gives UTC, as Windows CE's does; SetSystemTime takes the local time.
            TimeSpan diferenca = Win32.GetSystemTime() - dada.ToUniversalTime();
            // The window of -1 to 2 seconds absorbs the 10 ms sleep and the clock granularity
            // between setting and reading the time.
            Assert.InRange(diferenca.TotalSeconds, -1, 2);
        }
    }
}
