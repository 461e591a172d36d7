using System;
using System.Data.Common;
using System.IO;
using System.Landix;
using System.Threading;
using Persistencia;

namespace Modelo
{
    /// <summary>
    /// Paths, log and database version shared by Main and FO_Principal. The version is kept in the
    /// application's own table DRATERIO_VERSAO (one row, column VERSAO), created when missing.
    /// </summary>
    public static class MD_GlobalVars
    {
        // The code joins file names to these folders directly, so each ends with a backslash (on
        // Linux after the '/': MONO_IOMAP maps it, and Mono's split of ConfigBD.exe's arguments,
        // which drops a lone backslash, then still leaves the path whole).
        public static string PathAplicacao = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\') + "\\";
        public static string PathHist { get { return PathAplicacao + "Historico\\"; } }
        public static string PathLog { get { return PathAplicacao + "Log\\"; } }
        public static Mutex mutex;

        public static int VersaoBancoDados;
        public static int UltimaDistribuicaoScriptsOk;
        /// <summary>
        /// True when the database had no version yet when the program started.
        /// </summary>
        public static bool EhInstalacao;

        public static bool VerificaBancoDeDados(ref string msg)
        {
            try
            {
                try
                {
                    Conexao.Connection.Select("SELECT VERSAO FROM DRATERIO_VERSAO");
                }
                catch
                {
                    Conexao.Connection.Execute("CREATE TABLE DRATERIO_VERSAO (VERSAO INTEGER)");
                }
                return true;
            }
            catch (Exception e)
            {
                msg = "Não foi possível criar a tabela de versão do banco de dados.\n" + e.Message;
                return false;
            }
        }

        public static void CarregaVersaoBancoDados()
        {
            Ldx_DbDataReader leitor = Conexao.Connection.SelectReader("SELECT VERSAO FROM DRATERIO_VERSAO");
            EhInstalacao = leitor.IsEmpty;
            VersaoBancoDados = EhInstalacao ? 0 : leitor.FieldByName("VERSAO").AsInteger;
            leitor.Dispose();
            UltimaDistribuicaoScriptsOk = VersaoBancoDados;
        }

        public static void AtualizaVersaoBancoDados(int versao)
        {
            Conexao.Connection.Execute("DELETE FROM DRATERIO_VERSAO");
            // Oracle marks parameters with ':', the other engines with '@'.
            string marca = Conexao.Connection.DataBaseType == Fenvivik_DbConnection.TDataBaseType.ORACLE ? ":" : "@";
            DbCommand cmd = Conexao.Connection.Connection.CreateCommand();
            cmd.Transaction = Conexao.Connection.Transaction;
            cmd.CommandText = "INSERT INTO DRATERIO_VERSAO (VERSAO) VALUES (" + marca + "VERSAO)";
            DbParameter parametro = cmd.CreateParameter();
            parametro.ParameterName = marca == "@" ? "@VERSAO" : "VERSAO";
            parametro.Value = versao;
            cmd.Parameters.Add(parametro);
            cmd.ExecuteNonQuery();
            cmd.Dispose();
            VersaoBancoDados = versao;
        }

        public static bool CriaDiretoriosFixos()
        {
            try
            {
                Directory.CreateDirectory(PathHist);
                Directory.CreateDirectory(PathLog);
                return true;
            }
            catch (Exception e)
            {
                Ldx_MBox.Erro("Não foi possível criar os diretórios do sistema.\n" + e.Message);
                return false;
            }
        }

        public static void CriaLogTxt(string texto)
        {
            File.AppendAllText(PathLog + "LogExecucao.txt", DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss") + " - " + texto + Environment.NewLine);
        }
    }
}
