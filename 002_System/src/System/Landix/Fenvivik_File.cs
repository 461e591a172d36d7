using System;
using System.IO;

namespace System.Landix
{
    /// <summary>
    /// Thin wrappers over System.IO.File that turn failures into messages, exceptions or false.
    /// </summary>
    public static class Fenvivik_File
    {
        /// <summary>
        /// Testa a existencia do arquivo no caminho informado;
        /// </summary>
        public static bool Existe(string filename)
        {
            try
            {
                return File.Exists(filename);
            }
            catch (Exception ex)
            {
                // Any error is shown to the user and reported as the file not existing.
                Fenvivik_MBox.Erro(ex.Message);
                return false;
            }
        }

        public static bool Copia(string filenamein, string filenameout, bool reescreve)
        {
            try
            {
                File.Copy(filenamein, filenameout, reescreve);
                return true;
            }
            catch (Exception ex)
            {
                // Rethrowing with "throw ex" resets the stack trace to this method.
                throw ex;
            }
        }

        public static bool Deleta(string filename)
        {
            try
            {
                File.Delete(filename);
                return true;
            }
            catch
            {
                // Every delete failure is swallowed and reported only as false.
                return false;
            }
        }
    }
}
