/*
 * Starts the script runner. Main makes sure the database configuration file exists, running
 * ConfigBD.exe to create it if needed, then loads it into Conexao and opens the connection,
 * offering the configuration dialog after a failure. Next it checks the database, loads its
 * version and creates the fixed folders. When several .sql files are present, it deletes those
 * whose names lack the configured database's suffix, and it opens FO_Principal only if at most one
 * remains. At the end Main closes and releases any connection left in Conexao.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using System.IO;
using Modelo;
using Visao;
using Persistencia;
using System.Landix;
using System.Runtime.InteropServices;
using draterio.Properties;
using BANCO = System.Landix.Fenvivik_Enum.BANCO;
using Process = System.Diagnostics.Process;



namespace Visao
{
    static class Program
    {
        /// <summary>
        /// Maps the configured database to the upper-case suffix used in script file names.
        /// POSTGRESQL, any other value or no database gives an empty string; the filter in Main
        /// then keeps every file whose name contains an underscore.
        /// </summary>
        private static string DescricaoBanco()
        {
            if (Conexao.IdfBanco != null)
                switch ((BANCO)Conexao.IdfBanco)
                {
                    case BANCO.ORACLE:
                        return "ORACLE";                        
                    case BANCO.SQL_SERVER:
                        return "SQL_SERVER";
                    case BANCO.SQLITE:
                        return "SQLITE";
                    case BANCO.FIREBIRD:
                        return "FIREBIRD";
                }
            return "";
        }

        /// <summary>
        /// Returns true when ldxbd.cfg exists, or when it was missing and ConfigBD.exe ran and
        /// exited with code 0. Returns false when the tool is absent or exits with another code,
        /// and Main then skips all further steps. Blocks until the tool closes.
        /// </summary>
        private static bool VerificaConfiguracao()
        {
            if (!Ldx_File.Existe(MD_GlobalVars.PathAplicacao + "ldxbd.cfg"))
            {
                string nomeArqConf = MD_GlobalVars.PathAplicacao + "ConfigBD.exe";
                if (!Ldx_File.Existe(nomeArqConf))
                {
                    Ldx_MBox.Alerta("O aplicativo LdxConfigBD não existe no diretório do sistema");
                    return false;
                }
                // The file's path is quoted, so a folder with spaces reaches ConfigBD.exe whole.
                using (Process p = Process.Start(nomeArqConf, "/na \"" + MD_GlobalVars.PathAplicacao + "ldxbd.cfg\""))
                {
                    p.WaitForExit();
                    if (p.ExitCode != 0)
                    {                   
                        return false;
                    }                                    
                }
            }
            return true;
        }

        /// <summary>
        /// Reads ldxbd.cfg into Conexao; FO_ConfigBanco calls it again after writing the file.
        /// </summary>
        internal static void LeConfiguracao()
        {
            // IniReadValue falls back to an empty string, so each value below is "" when its entry
            // is missing.
            Ini.IniFile iniFile =
                    new Ini.IniFile(MD_GlobalVars.PathAplicacao + "ldxbd.cfg");

            //1 - Banco
            string sBanco = iniFile.IniReadValue("Banco", "BANCO");
            // The file spells SQL Server as SQLSERVER and names Firebird INTERBASE. Any other text
            // leaves IdfBanco as it was.
            if (sBanco == "ORACLE")
                Conexao.IdfBanco = BANCO.ORACLE;
            else if (sBanco == "SQLSERVER")
                Conexao.IdfBanco = BANCO.SQL_SERVER;
            else if (sBanco == "SQLITE")
                Conexao.IdfBanco = BANCO.SQLITE;
            else if (sBanco == "INTERBASE")
                Conexao.IdfBanco = BANCO.FIREBIRD;
            
            string server =  iniFile.IniReadValue("Config", "Server");
            string database = iniFile.IniReadValue("Config", "Database");
            string usuario = iniFile.IniReadValue("Config", "Usuario");
            string senha = "";
            // The Senha entry is stored as hex text: Hex2Str turns it back into a string, which is
            // then passed to ralraro.Utils.ldxstrdecrypt together with 10.
            senha = ralraro.Utils.ldxstrdecrypt(10, ralraro.Utils.Hex2Str(iniFile.IniReadValue("Config", "Senha")));
            string dialect = iniFile.IniReadValue("Config", "Dialeto");    
            // Only the connection builder for the chosen database receives the values. No text
            // read above selects POSTGRESQL, and SQLite takes only Database, as its data source.
            switch (Conexao.IdfBanco)
            {
                case BANCO.FIREBIRD:
                    Conexao.FirebirdStringConnection.Database = (database);
                    Conexao.FirebirdStringConnection.User = (usuario);
                    Conexao.FirebirdStringConnection.Password = (senha);
                    Conexao.FirebirdStringConnection.Server = (server);
                    Conexao.FirebirdStringConnection.Charset = ("WIN1252");
                    // Convert.ToInt32 throws on an empty or non-numeric Dialeto, so a Firebird
                    // configuration needs that entry.
                    Conexao.FirebirdStringConnection.Dialect = (Convert.ToInt32(dialect));
                    break;
                case BANCO.ORACLE:
                    Conexao.OracleStringConnection.DataSource = (database);
                    Conexao.OracleStringConnection.UserID = (usuario);
                    Conexao.OracleStringConnection.Password = (senha);
                    Conexao.OracleStringConnection.Server = (server);
                    break;
                case BANCO.POSTGRESQL:
                    Conexao.PostgreSQLStringConnection.Database = (database);
                    Conexao.PostgreSQLStringConnection.UserId = (usuario);
                    Conexao.PostgreSQLStringConnection.Password = (senha);
                    Conexao.PostgreSQLStringConnection.Server = (server);
                    break;
                case BANCO.SQL_SERVER:
                    Conexao.SQLServerStringConnection.Database = (database);
                    Conexao.SQLServerStringConnection.UserID = (usuario);
                    Conexao.SQLServerStringConnection.Password = (senha);
                    Conexao.SQLServerStringConnection.Server = (server);
                    break;
                case BANCO.SQLITE:
                    Conexao.SQLiteStringConnection.DataSource = database;
                    break;
            }                
        }

        /// <summary>
        /// Opens Conexao.Connection, reading the configuration first when no connection object
        /// exists yet. On failure it shows the error and, if the user agrees, opens FO_ConfigBanco.
        /// Declining, or closing the dialog without OK, returns false, so attempts repeat until the
        /// connection opens or the user gives up.
        /// </summary>
        private static bool ConectarBancoDados()
        {
            bool retorno = false;
            if (Conexao.Connection == null)
                LeConfiguracao();
            try
            {
                Conexao.Connection.Open();
                retorno = true;
            }
            catch (Exception e)
            {
                Ldx_MBox.Erro("Não foi possível fazer a conexão com o banco de dados.\n Verifique se o servidor de bancos de dados está on-line.\n" + e.Message);
                bool VerificaConfig = Ldx_MBox.Confirma("Deseja verificar a configuração com o banco de dados.");
                if (VerificaConfig)
                {
                    FO_ConfigBanco ConfigBanco = new FO_ConfigBanco(MD_Enumerator.TPAcaoConfigBanco.VISUALIZAR);
                    if (ConfigBanco.ShowDialog() != DialogResult.OK)
                    {
                        ConfigBanco.Fechar();
                        return false;
                    }
                    ConfigBanco.Fechar();

                    // Tried again as at first: a failure is reported and the dialog offered again.
                    retorno = ConectarBancoDados();
                }
                else
                {
                    retorno = false;
                }
                
            }
            return retorno;
        }
        
                

        #region Programa Executor
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // A named mutex with the Global\ prefix is visible across Windows sessions; it is
            // created here without taking ownership and kept in MD_GlobalVars.
            MD_GlobalVars.mutex = new System.Threading.Mutex(false, "Global\\A4F347A3-58BE-4299-8D92-33C35953333B");
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            
            // Each step runs only if the one before succeeded; every failure falls through to the
            // connection cleanup at the end.
            if (VerificaConfiguracao())
            {
                
                if (ConectarBancoDados())
                {
                    string msg = "";
                    // msg receives the reason when the database check fails.
                    if (!MD_GlobalVars.VerificaBancoDeDados(ref msg))
                    {
                        Ldx_MBox.Alerta(msg + "\nO sistema será finalizado.");
                    }
                    else
                    {     
                        // Loads the current database version, which FO_Principal later reports
                        // when the script has nothing left to run.
                        MD_GlobalVars.CarregaVersaoBancoDados();
                        if (MD_GlobalVars.CriaDiretoriosFixos())
                        {
                            var diretorio = new DirectoryInfo(MD_GlobalVars.PathAplicacao);
                            FileInfo[] scriptsAtualizacao = diretorio.GetFiles("*.sql");
                            // Checked before pruning: with no .sql file at all, the user is told
                            // and the form is never opened.
                            if (scriptsAtualizacao.Length == 0)
                            {
                                Ldx_MBox.Informa("O script de atualização do banco não se encontra no diretório.");
                                Application.Exit();
                            }
                            else
                            {
                                if (scriptsAtualizacao.Length > 1) //significa que há mais de um arquivo com nome de scripts de atualização de banco de dados. Neste caso, apagarei o que não corresponde ao tipo de banco atual. Fazendo assim, com que a execução desses scripts seja possível.
                                {
                                    string descBanco = DescricaoBanco();
                                    foreach (FileInfo arq in scriptsAtualizacao)
                                    {
                                        // Example: with SQL Server configured,
                                        // ATUALIZA_SQL_SERVER.SQL contains "_SQL_SERVER" and is
                                        // kept, while ATUALIZA_ORACLE.SQL is deleted. The name is
                                        // upper-cased before the test.
                                        if (!arq.Name.ToUpper().Contains("_"+descBanco))
                                        {
                                            arq.Delete();
                                        }
                                    }
                                }
                                
                                //ao acabar o processo acima, é preciso verificar a quantidade de scripts de atualização nesse diretório novamente...
                                diretorio.Refresh();
                                
                                // More than one file still carries the suffix, so the script to
                                // run would be ambiguous; the application ends without opening the
                                // form.
                                if (diretorio.GetFiles("*.sql").Length > 1)
                                {
                                    Ldx_MBox.Informa("Existe mais de um script de atualização de banco.\nA Aplicação será finalizada.");
                                }
                                else
                                {
                                    MD_GlobalVars.CriaLogTxt("Entrou no sistema");
                                    // Blocks until the form closes, so the two log lines mark the
                                    // start and end of the session.
                                    Application.Run(new FO_Principal());
                                    MD_GlobalVars.CriaLogTxt("Saiu do sistema");
                                }                                
                            }                  
                        }
                    }
                }
            }
            //se a aplicação chegou até aqui, finaliza-se.
            if (Conexao.Connection != null)
            {
                // Closes, disposes and clears the shared connection, so Conexao holds no
                // connection after the form is gone.
                Conexao.Connection.Close();
                Conexao.Connection.Dispose();
                Conexao.Connection = null;
            }
                    
            Application.Exit();
        }        
        #endregion
    }
}
