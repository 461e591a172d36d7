using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;

namespace System.Landix
{
    /// <summary>
    /// Each helper handles failure its own way. Existe shows an error box and returns false, Copia
    /// lets the exception propagate, Deleta returns false silently, and ExtrairImagemResource
    /// returns false with the message in mensagemErro.
    /// </summary>
    public static class Ldx_File
    {
        public static Boolean Existe(string filename)
        {
            try
            {
                return System.IO.File.Exists(filename);
            }
            catch (Exception e)
            {
                Ldx_MBox.Erro(e.Message);
                return false;
            }
        }

        public static Boolean Copia(String filenamein, String filenameout, Boolean reescreve)
        {
            try
            {
                System.IO.File.Copy(filenamein, filenameout, reescreve);
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public static Boolean Deleta(String filename)
        {
            try
            {
                System.IO.File.Delete(filename);
                return true;
            }
            catch
            {
                // A file that does not exist still yields true, since File.Delete does not throw
                // in that case.
                return false;
            }
        }

        public static bool ExtrairImagemResource(ResourceManager resources, string nomeResource, string caminhoArquivoSaida, System.Drawing.Imaging.ImageFormat formato, ref string mensagemErro)
        {
            try
            {
                // A resource that is not a Bitmap fails the cast. A missing one gives null and
                // fails at Save. Both end in the catch block.
                System.Drawing.Bitmap imagem = (System.Drawing.Bitmap)resources.GetObject(nomeResource);
                imagem.Save(caminhoArquivoSaida, formato);
                imagem.Dispose();
                return true;
            }
            catch (Exception e)
            {
                mensagemErro = e.Message;
                return false;
            }
        }
    }
}
