/*
 * Checks three model helpers: IniFile writing and reading keys, MD_Encryption64 enciphering and
 * deciphering with a key, and MDN_AssemblyInformation reporting the title and version set by the
 * assembly attributes below.
 */
using System;
using System.IO;
using System.Reflection;
using Ini;
using Modelo;
using Xunit;

// Titulo e versao desta montagem, lidos por MDN_AssemblyInformation.
[assembly: AssemblyTitle("Testes do Sistema")]
[assembly: AssemblyVersion("1.2.13.4")]

namespace Testes.Validadores
{
    public class ModeloTests
    {
        [Fact]
        public void IniGravaELeValores()
        {
            string arquivo = Path.Combine(Path.GetTempPath(), "ini_" + Guid.NewGuid().ToString("N") + ".cfg");
            try
            {
                IniFile ini = new IniFile(arquivo);
                ini.IniWriteValue("BANCO", "SERVIDOR", "127.0.0.1");
                ini.IniWriteValue("BANCO", "PORTA", "3050");
                ini.IniWriteValue("BANCO", "SERVIDOR", "localhost");

                // Writing a key again replaces its value, and another IniFile on the same path
                // sees what was written. A missing key or section reads as an empty string.
                Assert.Equal("localhost", ini.IniReadValue("BANCO", "SERVIDOR"));
                Assert.Equal("3050", new IniFile(arquivo).IniReadValue("BANCO", "PORTA"));
                Assert.Equal("", ini.IniReadValue("BANCO", "USUARIO"));
                Assert.Equal("", ini.IniReadValue("OUTRA", "PORTA"));
            }
            finally
            {
                File.Delete(arquivo);
            }
        }

        [Fact]
        public void Encryption64CifraEDecifraComAChave()
        {
            string cifrado = MD_Encryption64.Encrypt("Senha de ação 123", "chave123456");

            Assert.NotEqual("Senha de ação 123", cifrado);
            Assert.Equal("Senha de ação 123", MD_Encryption64.Decrypt(cifrado, "chave123456"));
            // The two keys share their first eight characters and decipher alike, and spaces in
            // the ciphered text are read back as '+'.
            Assert.Equal("Senha de ação 123", MD_Encryption64.Decrypt(cifrado.Replace("+", " "), "chave123"));
        }

        [Fact]
        public void Encryption64UsaACodePage1252NaChaveENoTexto()
        {
            // "Conexão1" has 8 letters, so 8 bytes in code page 1252 (a valid DES key), and the
            // bytes enciphered are the same as on Windows.
            Assert.Equal("Pão de açúcar", MD_Encryption64.Decrypt(MD_Encryption64.Encrypt("Pão de açúcar", "Conexão1"), "Conexão1"));
            // Three bytes fill a single 8-byte block, which Base64 writes as 12 characters ending
            // in one '='.
            Assert.Equal("Kj34hrxsevs=", MD_Encryption64.Encrypt("ção", "12345678"));
        }

        [Fact]
        public void AssemblyInformationDaMontagemQueChama()
        {
            Assert.Equal("Testes do Sistema", MDN_AssemblyInformation.Title);
            // Major and minor are padded to two digits and the fourth number is left out.
            // VersionRevision reads the third number and VersionBuild the fourth.
            Assert.Equal("01.02.13", MDN_AssemblyInformation.Version);
            Assert.Equal("1", MDN_AssemblyInformation.VersionMajor);
            Assert.Equal("2", MDN_AssemblyInformation.VersionMinor);
            Assert.Equal("13", MDN_AssemblyInformation.VersionRevision);
            Assert.Equal("4", MDN_AssemblyInformation.VersionBuild);
        }
    }
}
