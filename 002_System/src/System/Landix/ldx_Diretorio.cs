/*
 * Static helpers around System.IO.Directory: an existence check, create-if-missing, file listing
 * by mask, and deletion of matching files. Cria_Se_Nao_Existe reports a creation error through
 * Ldx_MBox.Erro and returns false instead of throwing. DeletaFiles stops at the first file
 * Ldx_File.Deleta can't delete and returns false, and files deleted before that stay deleted.
 */
using System;
using System.IO;


namespace System.Landix
{
    public static class Ldx_Diretorio
    {
        public static bool Existe(string diretorio)
        {
            return Directory.Exists( diretorio );
        }

        public static bool Cria_Se_Nao_Existe( string diretorio )
        {
            // An existing directory counts as success without any attempt to create it.
            if( ! Existe( diretorio ) )
            {
                try
                {
                    Directory.CreateDirectory(diretorio);
                    return true;
                }catch(Exception ex)
                {
                    Ldx_MBox.Erro(ex.Message);
                    return false;
                }
            }else
            {
                return true;
            }
        }

        public static bool ExisteFiles(string diretorio)
        {
            // The mask "*.*" matches every file.
            return ExisteFiles( diretorio, "*.*" );
        }

        public static bool ExisteFiles(string diretorio, string mask)
        {
            // The directory must exist, because Directory.GetFiles throws otherwise.
            return Ldx_Diretorio.GetFiles( diretorio, mask ).Length > 0;
        }

        public static string[] GetFiles( string diretorio )
        {
            return Directory.GetFiles( diretorio, "*.*");
        }

        public static string[] GetFiles( string diretorio, string mask )
        {
            return Directory.GetFiles(diretorio, mask);
        }

        public static bool DeletaFiles(string diretorio)
        {
            return DeletaFiles( diretorio, "*.*" );
        }

        public static bool DeletaFiles( string diretorio, string mask )
        {
            string[] arqs = Ldx_Diretorio.GetFiles( diretorio, mask );
            foreach( string arq in arqs )
            {
                if( ! Ldx_File.Deleta( arq) )
                {
                    return false;
                }
            }
            return true;
        }

    }
}
