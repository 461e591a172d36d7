/*
 * Keeps the connection settings for an external script runner in the database and writes the
 * script that runner executes. Both constructors first make sure three tables exist: the
 * connection list, per-connection dial and server details, and a table holding the default
 * connection code. Each table gets a row with code 1 when it is empty. ShowModal creates the
 * dialog in _foconex, binds its combo to the connection list and fills the fields from the joined
 * detail row. Grava, CreateScriptConexao and the OnSucesso, OnFalha and OnCancela dispatchers all
 * use _foconex, so ShowModal must have run first. TpConex picks both the transfer commands written
 * to the script and the result handler that runs.
 */
using System;
using System.Data;
using System.Windows.Forms;

using ralraro;

namespace System.Landix
{
    public class LmmcScript
    {
        /// <summary>
        /// Windows button-click message code, written into the script after each result button's
        /// window handle.
        /// </summary>
        private const int BM_CLICK = 0x00F5;

        /// <summary>
        /// CreateScriptConexao deletes and rewrites this file on every call. The path has no drive,
        /// so it resolves against the root of the current drive.
        /// </summary>
        private const string ScriptLmmc = @"\temp\script.lms";
        /// <summary>
        /// Written only as the script's LogFile line; nothing here reads it.
        /// </summary>
        private const string LogLmmc = @"\temp\log.txt";
        /// <summary>
        /// ExecuteLMMC looks for this executable in the folder of the running assembly.
        /// </summary>
        private const string LMMCNETEXE = "lmmcscrnet.exe";

        /// <summary>
        /// Table name and column names for the per-connection details. Several names match DBCONEX
        /// columns, so the join in CarregaInformacaoConexao can fall back from one table to the
        /// other.
        /// </summary>
        public const string DBLMMC = "DBLMMC";

        public const string DBLMMC_CDCNX = "CDCNX";
        public const string DBLMMC_PRVD = "PRVD";
        public const string DBLMMC_NUTEL = "NUTEL";
        public const string DBLMMC_DIALUS = "DIALUS";
        public const string DBLMMC_DIALPS = "DIALPS";
        public const string DBLMMC_DSEMP = "DSEMP";
        public const string DBLMMC_SERVER = "SERVER";
        public const string DBLMMC_PORTA = "PORTA";
        public const string DBLMMC_SECRET = "SECRET";
        public const string DBLMMC_USER = "LMUSER";
        public const string DBLMMC_PASS = "LMPASS";
        public const string DBLMMC_CDPERF = "CDPERF";
        public const string DBLMMC_IDPABX = "IDPABX";
        public const string DBLMMC_NUPABX = "NUPABX";
        public const string DBLMMC_IDRED = "IDRED";
        public const string DBLMMC_IDSMT = "IDSMT";
        /// <summary>
        /// The connection list that fills the combo. Its DSRAZ and DSTEL constants map to the DSEMP
        /// and NUTEL columns.
        /// </summary>
        public const string DBCONEX = "DBCONEX";
        public const string DBCONEX_CDCNX = "CDCNX";
        public const string DBCONEX_DSCNX = "DSCNX";
        public const string DBCONEX_SERVER = "SERVER";
        public const string DBCONEX_PORTA = "PORTA";
        public const string DBCONEX_SECRET = "SECRET";
        public const string DBCONEX_DSRAZ = "DSEMP";
        public const string DBCONEX_DSTEL = "NUTEL";

        /// <summary>
        /// Table holding the default connection code. GetCodLmmcCfg reads it, and SetCodLmmcCfg
        /// updates it without a WHERE clause.
        /// </summary>
        private const string DBLMMCCFG = "DBLMMCCFG";
        private const string DBLMMCCFG_CDCNX = "CDCNX";

        /// <summary>
        /// The database connection shared by every query and table check in this class.
        /// </summary>
        private Fenvivik_DbConnection _conex;
        /// <summary>
        /// A new dialog is created by each ShowModal call, and the internal methods that touch
        /// controls go through this field.
        /// </summary>
        private Fo_Conexao _foconex;
        /// <summary>
        /// Table of code and description pairs bound to cbx_conex, reloaded by CarregaComboConexao.
        /// </summary>
        private Fenvivik_DbDataTable DTCONEX;

        /// <summary>
        /// Set while the combo is being rebound or the fields are being filled. While it is true,
        /// CarregaInformacaoConexao returns false without touching the form.
        /// </summary>
        private bool _lockchange = false;

        /// <summary>
        /// CreateScriptConexao stops with an error while this is still None, so callers must set
        /// TpConex before a script is built.
        /// </summary>
        private TpConexao _tpconexao = TpConexao.None;

        //parametros de conexao
        private string _numfone = "";
        /// <summary>
        /// Used only by AtualizaUserPassAllConexoes, which copies this user name and the next
        /// field's password into every detail row.
        /// </summary>
        private string _userlmms = "";
        private string _senhalmms = "";
        /// <summary>
        /// Port, secret and server, with the phone above, are filled through write-only properties
        /// and saved by AtualizaConexao.
        /// </summary>
        private string _porta = "";
        private string _secret = "";
        private string _server = "";
        /// <summary>
        /// Input and output paths and files are joined by plain concatenation for the LMMEXEC line,
        /// so each path needs its own trailing separator.
        /// </summary>
        private string _pathimput = "";
        private string _fileimput = "";
        private string _pathoutput = "";
        private string _fileoutput = "";
        /// <summary>
        /// Alias passed as the second argument of LMMEXEC.
        /// </summary>
        private string _alias = "";
        /// <summary>
        /// Appended directly after the dial user name on the RASUSERNAME line.
        /// </summary>
        private string _complementologinprovedor = "";
        /// <summary>
        /// Default for the SECRET column. It must be set before Create_table_DBLMMC runs, which is
        /// why the second constructor assigns it first.
        /// </summary>
        private string _defaultsecret = "";
        /// <summary>
        /// Theme choice exposed through Tema; none of this class's logic reads it.
        /// </summary>
        private TpTema _tptema;

        /// <summary>
        /// Full-load file and path, used when rdb_completa is checked. The path is joined to the
        /// file name with no separator.
        /// </summary>
        private string _filecarga = "";
        private string _pathcarga = ""; 
        /// <summary>
        /// Update-load file and path, used instead when rdb_completa is not checked.
        /// </summary>
        private string _filecargaatualiza = "";
        private string _pathcargaatualiza = ""; 
        /// <summary>
        /// Outgoing file. Both success handlers that cover sending delete it locally once the run
        /// succeeds.
        /// </summary>
        private string _filedescarga = "";
        private string _pathdescarga = "";
        /// <summary>
        /// File name given to LMMGetUpgrade for the Atualizacao mode.
        /// </summary>
        private string _fileupgrade = "";
        /// <summary>
        /// Connection code that AtualizaConexao writes. It stays 0 unless CodConex is set.
        /// </summary>
        private int _codconex = 0;
        /// <summary>
        /// First argument of the LMMEXEC line.
        /// </summary>
        private int _flag = 0;
        /// <summary>
        /// When false, ShowModal hides pnl_carga, so the full-load file is always used.
        /// </summary>
        private bool _cargaatualizacao = false;

        /// <summary>
        /// Stays null unless the ShowModal(Form) overload was used.
        /// </summary>
        private Form _parent = null;
       
        /// <summary>
        /// Shows ckb_rede only when true. It is off by default.
        /// </summary>
        private bool _liberacheckrede = false;
        /// <summary>
        /// When false, ckb_smartfone is hidden, and its checked state is forced to
        /// _smartfonesempreativo each time the fields are loaded.
        /// </summary>
        private bool _liberachecksmartfone = true;
        private bool _smartfonesempreativo = true;

        /// <summary>
        /// Null until ShowModal(Form) has run.
        /// </summary>
        public Form Parent {
            get { return _parent; }
        }

        /// <summary>
        /// Login written to every connection by AtualizaUserPassAllConexoes. It is not lowercased
        /// on that path.
        /// </summary>
        public string UserLMMS {
            get { return _userlmms; }
            set { _userlmms = value; }
        }

        public string SenhaLMMS {
            get { return _senhalmms; }
            set { _senhalmms = value; }
        }

        public string ComplementoLoginProvedor {
            get { return _complementologinprovedor; }
            set { _complementologinprovedor = value; }
        }

        public LmmcScript.TpTema Tema
        {
            get { return _tptema; }
            set { _tptema = value; }
        }

        public string PathCargaAtualiza {
            get { return _pathcargaatualiza; }
            set { _pathcargaatualiza = value; }
        }

        public string FileCargaAtualiza {
            get { return _filecargaatualiza; }
            set { _filecargaatualiza = value; }
        }

        /// <summary>
        /// Controls whether the dialog lets the user choose between full and update load.
        /// </summary>
        public bool CargaAtualizacao {
            get { return _cargaatualizacao; }
            set { _cargaatualizacao = value; }
        }

        public int Flag {
            get { return _flag; }
            set { _flag = value; }
        }

        public string Alias {
            get { return _alias; }
            set { _alias = value; }
        }

        public string Fileoutput {
            get { return _fileoutput; }
            set { _fileoutput = value; }
        }

        public string PathOutput {
            get { return _pathoutput; }
            set { _pathoutput = value; }
        }

        public string FileImput {
            get { return _fileimput; }
            set { _fileimput = value; }
        }

        public string PathImput {
            get { return _pathimput; }
            set { _pathimput = value; }
        }

        /// <summary>
        /// Write-only. Read back only by AtualizaConexao.
        /// </summary>
        public string Server {
            set { _server = value; }
        }

        public string Secret {
            set { _secret = value; }
        }

        public string Porta {
            set { _porta = value; }
        }

        public string Fone {
            set { _numfone = value; }
        }

        /// <summary>
        /// Target row code for AtualizaConexao. The public overload also makes this code the
        /// default connection.
        /// </summary>
        public int CodConex {
            set { _codconex = value; }
        }

        public string FileUpgrade {
            get { return _fileupgrade; }
            set { _fileupgrade = value; }
        }

        public string PathCarga {

            get { return _pathcarga; }
            set { _pathcarga = value; }
        }

        public string FileCarga {

            get { return _filecarga; }
            set { _filecarga = value; }
        }

        public string PathDescarga {
            
            get { return _pathdescarga; }
            set { _pathdescarga = value; }
        }

        public string FileDescarga {
            
            get { return _filedescarga; }
            set { _filedescarga = value; }
        }

        public TpConexao TpConex {
            
            get { return _tpconexao; }
            set { _tpconexao = value; }
        }

        /// <summary>
        /// True only while the combo is rebinding or the fields are being filled.
        /// </summary>
        public bool LockChange {
            get { return _lockchange;}
        }

        public bool Liberacheckrede {
            get { return _liberacheckrede; }
            set { _liberacheckrede = value; }
        }

        public bool LiberacheckSmartFone
        {
            get { return _liberachecksmartfone; }
            set { _liberachecksmartfone = value; }
        }

        public bool SmartFoneSempreAtivo
        {
            get { return _smartfonesempreativo; }
            set { _smartfonesempreativo = value; }
        }
        
        

        /// <summary>
        /// The SECRET column default stays empty with this constructor. Each table method returns
        /// false on failure, and the constructor goes on regardless.
        /// </summary>
        public LmmcScript(Fenvivik_DbConnection _cnx)
        {
            _conex = _cnx;
            Create_table_DBCONEX();
            Create_table_DBLMMC();
            Create_table_DBLMMCCFG();
        }

        /// <summary>
        /// Same as the other constructor, but the given value becomes the SECRET column default
        /// when DBLMMC is created or upgraded.
        /// </summary>
        public LmmcScript(Fenvivik_DbConnection _cnx, string defaultsecret)
        {
            // Must come before Create_table_DBLMMC, which reads this as the SECRET field default.
            _defaultsecret = defaultsecret;
            _conex = _cnx;
            Create_table_DBCONEX();
            Create_table_DBLMMC();
            Create_table_DBLMMCCFG();
        }
        
        /// <summary>
        /// Builds a new dialog and loads the combo, then the fields. The combo load has to come
        /// first, because CarregaInformacaoConexao reads the combo's selection.
        /// </summary>
        public DialogResult ShowModal()
        {
            _foconex = new Fo_Conexao(this);
            CarregaComboConexao();
            CarregaInformacaoConexao();

            // Full load is preselected, and the panel that offers the update choice stays visible
            // only when _cargaatualizacao is true.
            _foconex.pnl_carga.Visible = true;
            _foconex.rdb_completa.Checked = true;
            _foconex.rdb_atualizacao.Checked = false;

            if (!_cargaatualizacao)
                _foconex.pnl_carga.Visible = false;

            // Both checkboxes start hidden and are shown only when their enabling flags are set.
            _foconex.ckb_rede.Visible = false;
            if (_liberacheckrede)
                _foconex.ckb_rede.Visible = true;

            _foconex.ckb_smartfone.Visible = false;
            if (_liberachecksmartfone)
                _foconex.ckb_smartfone.Visible = true;

            return _foconex.ShowDialog();
        }

        /// <summary>
        /// Same setup as ShowModal(), except that the parent is remembered and the dialog is shown
        /// through Ldx_Dialogs with that owner.
        /// </summary>
        public DialogResult ShowModal(Form parent)
        {
            _foconex = new Fo_Conexao(this);
            CarregaComboConexao();
            CarregaInformacaoConexao();
            _foconex.pnl_carga.Visible = true;
            _foconex.rdb_completa.Checked = true;
            _foconex.rdb_atualizacao.Checked = false;

            if (!_cargaatualizacao)
                _foconex.pnl_carga.Visible = false;

            _foconex.ckb_rede.Visible = false;
            if (_liberacheckrede)
                _foconex.ckb_rede.Visible = true;

            _foconex.ckb_smartfone.Visible = false;
            if (_liberachecksmartfone)
                _foconex.ckb_smartfone.Visible = true;

            // Parent is recorded only after the form is set up, so Parent stays null during
            // loading.
            _parent = parent;
            return Ldx_Dialogs.ShowDialog(_foconex, parent);
        }

        #region DBCONEX

        /// <summary>
        /// Describes the connection list's columns and lets OpenUpgradeTable create or bring the
        /// table up to date. If that fails, the engine is disposed and false is returned with no
        /// seed row.
        /// </summary>
        private bool Create_table_DBCONEX()
        {
            Ldx_EngineTable EngTab = new Ldx_EngineTable(_conex, DBCONEX);

            EngTab.AddField(new Fenvivik_Field(DBCONEX_CDCNX, Fenvivik_Enum.DataTypes.Integer, 10, 0, false, "", true, false));
            EngTab.AddField(new Fenvivik_Field(DBCONEX_DSCNX, Fenvivik_Enum.DataTypes.String, 15, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBCONEX_SERVER, Fenvivik_Enum.DataTypes.String, 127, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBCONEX_PORTA, Fenvivik_Enum.DataTypes.String, 20, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBCONEX_SECRET, Fenvivik_Enum.DataTypes.String, 20, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBCONEX_DSRAZ, Fenvivik_Enum.DataTypes.String, 30, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBCONEX_DSTEL, Fenvivik_Enum.DataTypes.String, 20, 0, false, "", false, false));

            if (!EngTab.OpenUpgradeTable())
            {
                EngTab.Dispose();
                return false;
            }
            EngTab.Dispose();

            // Select is used as a has-rows test here. An empty table gets row 1, named LMMC, so
            // the default code 1 has a matching connection.
            string sql = "SELECT CDCNX FROM DBCONEX";
            if (!_conex.Select(sql))
            {
                sql = " INSERT INTO DBCONEX (CDCNX, DSCNX, DSEMP)" +
                      "  VALUES (1, 'LMMC', 'LMMC')";
                _conex.Execute(sql);
            }
            return true;
        }

        #endregion

        #region DBLMMC

        /// <summary>
        /// One row per connection code, holding dial data, the PABX prefix, server data and the
        /// login sent with LMMConnect.
        /// </summary>
        private bool Create_table_DBLMMC()
        {
            Ldx_EngineTable EngTab = new Ldx_EngineTable(_conex, DBLMMC);

            EngTab.AddField(new Fenvivik_Field(DBLMMC_CDCNX, Fenvivik_Enum.DataTypes.Integer, 10, 0, false, "0", true, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_PRVD, Fenvivik_Enum.DataTypes.String, 128, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_NUTEL, Fenvivik_Enum.DataTypes.String, 20, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_DIALUS, Fenvivik_Enum.DataTypes.String, 30, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_DIALPS, Fenvivik_Enum.DataTypes.String, 20, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_DSEMP, Fenvivik_Enum.DataTypes.String, 128, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_SERVER, Fenvivik_Enum.DataTypes.String, 128, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_PORTA, Fenvivik_Enum.DataTypes.String, 6, 0, false, "", false, false));
            // The SECRET default comes from _defaultsecret, so it is empty with the
            // single-argument constructor.
            EngTab.AddField(new Fenvivik_Field(DBLMMC_SECRET, Fenvivik_Enum.DataTypes.String, 13, 0, false, _defaultsecret, false, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_USER, Fenvivik_Enum.DataTypes.String, 20, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_PASS, Fenvivik_Enum.DataTypes.String, 20, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_CDPERF, Fenvivik_Enum.DataTypes.Integer, 10, 0, false, "0", false, false));
            // The boolean flags default to "0", so a seeded row has no PABX, no always-on network
            // and no smartphone mode.
            EngTab.AddField(new Fenvivik_Field(DBLMMC_IDPABX, Fenvivik_Enum.DataTypes.Boolean, 10, 0, false, "0", false, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_NUPABX, Fenvivik_Enum.DataTypes.String, 5, 0, false, "", false, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_IDRED, Fenvivik_Enum.DataTypes.Boolean, 10, 0, false, "0", false, false));
            EngTab.AddField(new Fenvivik_Field(DBLMMC_IDSMT, Fenvivik_Enum.DataTypes.Boolean, 10, 0, false, "0", false, false));

            if (!EngTab.OpenUpgradeTable())
            {
                EngTab.Dispose();
                return false;
            }
            EngTab.Dispose();

            // Seeds row 1 with only its code, so every other column takes its field default.
            string sql = "SELECT CDCNX FROM DBLMMC";
            if (!_conex.Select(sql))
            {
                sql = "INSERT INTO DBLMMC (CDCNX) VALUES (1)";
                _conex.Execute(sql);
            }
            return true;
        }
        #endregion

        #region DBLMMCCFG

        /// <summary>
        /// A single-column table whose one row holds the default connection code.
        /// </summary>
        private bool Create_table_DBLMMCCFG()
        {
            Ldx_EngineTable EngTab = new Ldx_EngineTable(_conex, DBLMMCCFG);

            EngTab.AddField(new Fenvivik_Field(DBLMMCCFG_CDCNX, Fenvivik_Enum.DataTypes.Integer, 10, 0, false, "0", false, false));

            if (!EngTab.OpenUpgradeTable())
            {
                EngTab.Dispose();
                return false;
            }
            EngTab.Dispose();

            // The seed row is needed because SetCodLmmcCfg only updates. On an empty table it
            // would change nothing and report failure.
            string sql = "SELECT CDCNX FROM DBLMMCCFG";
            if (!_conex.Select(sql))
            {
                sql = "INSERT INTO DBLMMCCFG (CDCNX) VALUES (1)";
                _conex.Execute(sql);
            }
            return true;
        }

        #endregion

        #region COMBO DE CONEXAO

        /// <summary>
        /// Reloads the combo with every connection, sorted by description, and preselects the
        /// stored default.
        /// </summary>
        private void CarregaComboConexao()
        {
            string sql = String.Format(" SELECT {0}, {1} FROM DBCONEX {2}",
                                       DBCONEX_CDCNX,
                                       DBCONEX_DSCNX,
                                       "ORDER BY " + DBCONEX_DSCNX);

            // Blocks CarregaInformacaoConexao until the rebinding below is finished.
            _lockchange = true;
            
            // Unbinds first, so the new display and value members are set before the fresh table
            // is attached.
            _foconex.cbx_conex.DataSource = null;

            DTCONEX = _conex.SelectTable(sql, DBCONEX);

            _foconex.cbx_conex.DisplayMember = DBCONEX_DSCNX;
            _foconex.cbx_conex.ValueMember = DBCONEX_CDCNX;
            _foconex.cbx_conex.DataSource = DTCONEX.DataSource;
            // The stored default connection is preselected. If that code is not in the list,
            // nothing is selected.
            // Mono's combo matches the value with Equals, so it is given in the column's own type
            // (Int64 on SQLite).
            _foconex.cbx_conex.SelectedValue = Convert.ChangeType(GetCodLmmcCfg(), DTCONEX.DataSource.Columns[DBCONEX_CDCNX].DataType);

            // The unlock comes after the selection is made. ShowModal then calls
            // CarregaInformacaoConexao itself to fill the fields.
            _lockchange = false;
        }

        /// <summary>
        /// Reads CDCNX from the first row of DBLMMCCFG, or returns 1 if the table has no rows.
        /// </summary>
        private int GetCodLmmcCfg()
        {
            int result = 1;
            string sql = "SELECT CDCNX FROM DBLMMCCFG";
            Ldx_DbDataReader tb = _conex.SelectReader(sql);
            if (!tb.IsEmpty)
            {
                result = tb.FieldByName(DBLMMCCFG_CDCNX).AsInteger;
            }
            tb.Dispose();
            return result;
        }

        /// <summary>
        /// Sets CDCNX on every row of the table, because there is no WHERE clause. Returns true
        /// only when at least one row changed.
        /// </summary>
        private bool SetCodLmmcCfg(int cdconex)
        {
            string sql = "UPDATE DBLMMCCFG SET CDCNX = " + cdconex.ToString();
            return _conex.Execute(sql) > 0;
        }

        /// <summary>
        /// Fills the dialog from the selected connection. Returns false when locked or when nothing
        /// is selected. Otherwise returns true, even if the query finds no row and the fields keep
        /// their old values.
        /// </summary>
        internal bool CarregaInformacaoConexao()
        {
            if (_lockchange) return false;
            if (_foconex.cbx_conex.SelectedIndex < 0) return false;
            // Converting through ToString accepts the selected value whether the column's type is
            // Int32 or Int64.
            int cdconex = int.Parse(_foconex.cbx_conex.SelectedValue.ToString());
            _lockchange = true;
            // The left join keeps connections that have no detail row. IFNULL takes phone, port,
            // secret and server from DBCONEX when the DBLMMC value is NULL. For example, a
            // connection 2 with a server in DBCONEX and no DBLMMC row 2 shows that server, while
            // the other LMMS columns come back NULL.
            string sql = " SELECT LMMS.CDPERF," +
                         "        LMMS.DIALPS," +
                         "        LMMS.DIALUS," +
                         "        LMMS.DSEMP," +
                         "        LMMS.IDPABX," +
                         "        LMMS.NUPABX," +
                         "        IFNULL(LMMS.NUTEL, CONEX.NUTEL) AS NUTEL, " + 
                         "        LMMS.LMPASS," +
                         "        IFNULL(LMMS.PORTA, CONEX.PORTA) AS PORTA," +
                         "        LMMS.PRVD," +
                         "        IFNULL(LMMS.SECRET, CONEX.SECRET) AS SECRET," +
                         "        IFNULL(LMMS.SERVER, CONEX.SERVER) AS SERVER," +
                         "        LMMS.IDRED," +
                         "        LMMS.IDSMT," +
                         "        LMMS.LMUSER " + 
                         " FROM DBCONEX CONEX " +
                         " LEFT JOIN DBLMMC LMMS " +
                         " ON (CONEX.CDCNX = LMMS.CDCNX ) " +
                         " WHERE CONEX.CDCNX = " + cdconex.ToString();
            
            Ldx_DbDataReader tb = _conex.SelectReader(sql);
            if (!tb.IsEmpty)
            {
                _foconex.txt_provedor.Text = tb.FieldByName(DBLMMC_PRVD).AsString;
                // Both radio buttons are driven from the one IDPABX value, so exactly one of them
                // ends up checked.
                _foconex.rdb_pabxnao.Checked = !tb.FieldByName(DBLMMC_IDPABX).AsBoolean;
                _foconex.rdb_pabxsim.Checked = tb.FieldByName(DBLMMC_IDPABX).AsBoolean;
                _foconex.txt_pabx.Text = tb.FieldByName(DBLMMC_NUPABX).AsString;
                _foconex.txt_fone.Text = tb.FieldByName(DBLMMC_NUTEL).AsString;
                _foconex.txt_empresa.Text = tb.FieldByName(DBLMMC_DSEMP).AsString;
                _foconex.txt_Servidor.Text = tb.FieldByName(DBLMMC_SERVER).AsString;
                _foconex.txt_Porta.Text = tb.FieldByName(DBLMMC_PORTA).AsString;
                _foconex.txt_Secret.Text = tb.FieldByName(DBLMMC_SECRET).AsString;
                // CDPERF holds a combo position, so a stored value outside cbx_perfil's range
                // makes the SelectedIndex assignment throw.
                _foconex.cbx_perfil.SelectedIndex = tb.FieldByName(DBLMMC_CDPERF).AsInteger;
                _foconex.txt_Usuario.Text = tb.FieldByName(DBLMMC_DIALUS).AsString;
                _foconex.txt_Senha.Text = tb.FieldByName(DBLMMC_DIALPS).AsString;
                // The login is shown lowercased, matching how Grava stores it.
                _foconex.txt_user.Text = tb.FieldByName(DBLMMC_USER).AsString.ToLower();
                _foconex.txt_pass.Text = tb.FieldByName(DBLMMC_PASS).AsString;
                _foconex.ckb_rede.Checked = tb.FieldByName(DBLMMC_IDRED).AsBoolean;
                _foconex.ckb_smartfone.Checked = tb.FieldByName(DBLMMC_IDSMT).AsBoolean;
                // With the checkbox hidden, the stored IDSMT is replaced by the fixed setting, and
                // the next Grava saves that value.
                if (!_liberachecksmartfone)
                    _foconex.ckb_smartfone.Checked = _smartfonesempreativo;
            }
            tb.Dispose();
            _lockchange = false;
            return true;
        }

        /// <summary>
        /// True when DBLMMC already has a row for this code. Grava and AtualizaConexao use it to
        /// choose between UPDATE and INSERT.
        /// </summary>
        private bool Existe(int codconex)
        {
            string sql = " SELECT CDCNX FROM DBLMMC WHERE CDCNX = '" + codconex.ToString() + "'";
            return _conex.Select(sql);
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, and turns
        /// null into an empty string. For example, d'agua becomes d''agua.
        /// </summary>
        private static string TrataAspas(string valor)
        {
            return valor == null ? "" : valor.Replace("'", "''");
        }

        /// <summary>
        /// Saves the dialog into the selected connection's detail row, then makes that connection
        /// the default. Returns false when validation fails, nothing is selected, no row changes,
        /// or the default cannot be set.
        /// </summary>
        internal bool Grava()
        {
            if (!VerificaCampoBranco())
                return false;

            if (_foconex.cbx_conex.SelectedIndex < 0) return false;
            int codconex = int.Parse(_foconex.cbx_conex.SelectedValue.ToString());

            string sql = "";
            if (Existe(codconex))
            {
                // The profile is stored as the combo index and the check states as 1 or 0. Text
                // values are trimmed and quoted, and the login is lowercased.
                sql = "UPDATE DBLMMC SET CDPERF = " + _foconex.cbx_perfil.SelectedIndex.ToString() +
                       ", DIALPS = '" + TrataAspas(_foconex.txt_Senha.Text.Trim()) +
                       "', DIALUS = '" + TrataAspas(_foconex.txt_Usuario.Text.Trim()) +
                       "', DSEMP = '" + TrataAspas(_foconex.txt_empresa.Text.Trim()) +
                       "', IDPABX = " + (_foconex.rdb_pabxsim.Checked ? "1" : "0") +
                       ", NUPABX = '" + TrataAspas(_foconex.txt_pabx.Text.Trim()) +
                       "', IDRED = " + (_foconex.ckb_rede.Checked ? "1" : "0") +
                       ", IDSMT = " + (_foconex.ckb_smartfone.Checked ? "1" : "0") +
                       ", NUTEL = '" + TrataAspas(_foconex.txt_fone.Text.Trim()) +
                       "', LMPASS = '" + TrataAspas(_foconex.txt_pass.Text.Trim()) +
                       "', PORTA = '" + TrataAspas(_foconex.txt_Porta.Text.Trim()) +
                       "', PRVD = '" + TrataAspas(_foconex.txt_provedor.Text.Trim()) +
                       "', SECRET = '" + TrataAspas(_foconex.txt_Secret.Text.Trim()) +
                       "', SERVER = '" + TrataAspas(_foconex.txt_Servidor.Text.Trim()) +
                       "', LMUSER = '" + TrataAspas(_foconex.txt_user.Text.Trim().ToLower()) +
                       "' WHERE CDCNX = " + codconex.ToString();
            }
            else
            {
                // The INSERT writes the same values as the UPDATE, plus the connection code, for a
                // connection that has no detail row yet.
                sql = "INSERT INTO DBLMMC( CDPERF," +
                                        "  DIALPS," +
                                        "  DIALUS," +
                                        "  DSEMP," +
                                        "  IDPABX," +
                                        "  NUPABX," +
                                        "  IDRED," +
                                        "  IDSMT," +
                                        "  NUTEL," +
                                        "  LMPASS," +
                                        "  PORTA," +
                                        "  PRVD," +
                                        "  SECRET," +
                                        "  SERVER," +
                                        "  LMUSER," +
                                        "  CDCNX)" +
                                        "  VALUES (" + _foconex.cbx_perfil.SelectedIndex.ToString() +
                                        ", '" + TrataAspas(_foconex.txt_Senha.Text.Trim()) +
                                        "', '" + TrataAspas(_foconex.txt_Usuario.Text.Trim()) +
                                        "', '" + TrataAspas(_foconex.txt_empresa.Text.Trim()) +
                                        "', " + (_foconex.rdb_pabxsim.Checked ? "1" : "0") +
                                        ", '" + TrataAspas(_foconex.txt_pabx.Text.Trim()) +
                                        "', " + (_foconex.ckb_rede.Checked ? "1" : "0") +
                                        ", " + (_foconex.ckb_smartfone.Checked ? "1" : "0") +
                                        ", '" + TrataAspas(_foconex.txt_fone.Text.Trim()) +
                                        "', '" + TrataAspas(_foconex.txt_pass.Text.Trim()) +
                                        "', '" + TrataAspas(_foconex.txt_Porta.Text.Trim()) +
                                        "', '" + TrataAspas(_foconex.txt_provedor.Text.Trim()) +
                                        "', '" + TrataAspas(_foconex.txt_Secret.Text.Trim()) +
                                        "', '" + TrataAspas(_foconex.txt_Servidor.Text.Trim()) +
                                        "', '" + TrataAspas(_foconex.txt_user.Text.Trim().ToLower()) +
                                        "', " + codconex.ToString() +
                                        ")";
            }

            // The row is written before the default is changed. If SetCodLmmcCfg fails, the saved
            // row stays in place and Grava still returns false.
            if (_conex.Execute(sql) <= 0) return false;
            if (!SetCodLmmcCfg(codconex)) return false;
            return true;
        }

        /// <summary>
        /// Checks the fields in a fixed order and stops at the first failure. It alerts the user,
        /// switches to the tab holding the field (0 for dial data, 1 for server and login), and
        /// focuses the field.
        /// </summary>
        private bool VerificaCampoBranco()
        {
            if (_foconex.cbx_conex.SelectedIndex < 0)
            {
                Ldx_MBox.Alerta("Escolha um tipo de transmissão!");
                _foconex.tbc_transmissao.SelectedIndex = 0;
                _foconex.cbx_conex.Focus();
                return false;
            }

            if (_foconex.txt_provedor.Text.Trim() == "")
            {
                Ldx_MBox.CampoEmBranco("Provedor de acesso");
                _foconex.tbc_transmissao.SelectedIndex = 0;
                _foconex.txt_provedor.Focus();
                _foconex.txt_provedor.SelectAll();
                return false;
            }

            // The PABX number is required only when the PABX "yes" option is checked.
            if (_foconex.rdb_pabxsim.Checked && _foconex.txt_pabx.Text.Trim() == "")
            {
                Ldx_MBox.CampoEmBranco("Número do PABX");
                _foconex.tbc_transmissao.SelectedIndex = 0;
                _foconex.txt_pabx.Focus();
                _foconex.txt_pabx.SelectAll();
                return false;
            }

            if (_foconex.txt_fone.Text.Trim() == "")
            {
                Ldx_MBox.CampoEmBranco("Fone de Conexão");
                _foconex.tbc_transmissao.SelectedIndex = 0;
                _foconex.txt_fone.Focus();
                _foconex.txt_fone.SelectAll();
                return false;
            }

            if (_foconex.txt_Usuario.Text.Trim() == "")
            {
                Ldx_MBox.CampoEmBranco("Usuário");
                _foconex.tbc_transmissao.SelectedIndex = 0;
                _foconex.txt_Usuario.Focus();
                _foconex.txt_Usuario.SelectAll();
                return false;
            }

            if (_foconex.txt_Senha.Text.Trim() == "")
            {
                Ldx_MBox.CampoEmBranco("Senha");
                _foconex.tbc_transmissao.SelectedIndex = 0;
                _foconex.txt_Senha.Focus();
                _foconex.txt_Senha.SelectAll();
                return false;
            }

            if (_foconex.txt_empresa.Text.Trim() == "")
            {
                Ldx_MBox.CampoEmBranco("Nome da empresa");
                _foconex.tbc_transmissao.SelectedIndex = 1;
                _foconex.txt_empresa.Focus();
                _foconex.txt_empresa.SelectAll();
                return false;
            }

            if (_foconex.txt_Servidor.Text.Trim() == "")
            {
                Ldx_MBox.CampoEmBranco("Servidor");
                _foconex.tbc_transmissao.SelectedIndex = 1;
                _foconex.txt_Servidor.Focus();
                _foconex.txt_Servidor.SelectAll();
                return false;
            }

            if (_foconex.txt_Porta.Text.Trim() == "")
            {
                Ldx_MBox.CampoEmBranco("Porta");
                _foconex.tbc_transmissao.SelectedIndex = 1;
                _foconex.txt_Porta.Focus();
                _foconex.txt_Porta.SelectAll();
                return false;
            }

            if (_foconex.txt_Secret.Text.Trim() == "")
            {
                Ldx_MBox.CampoEmBranco("Secret");
                _foconex.tbc_transmissao.SelectedIndex = 1;
                _foconex.txt_Secret.Focus();
                _foconex.txt_Secret.SelectAll();
                return false;
            }

            // No SelectAll here, because the profile is a combo rather than a text box.
            if (_foconex.cbx_perfil.SelectedIndex < 0)
            {
                Ldx_MBox.CampoEmBranco("Perfil do Modem");
                _foconex.tbc_transmissao.SelectedIndex = 1;
                _foconex.cbx_perfil.Focus();
                return false;
            }

            if (_foconex.txt_user.Text.Trim() == "")
            {
                Ldx_MBox.CampoEmBranco("Usuário");
                _foconex.tbc_transmissao.SelectedIndex = 1;
                _foconex.txt_user.Focus();
                _foconex.txt_user.SelectAll();
                return false;
            }

            if (_foconex.txt_pass.Text.Trim() == "")
            {
                Ldx_MBox.CampoEmBranco("Senha");
                _foconex.tbc_transmissao.SelectedIndex = 1;
                _foconex.txt_pass.Focus();
                _foconex.txt_pass.SelectAll();
                return false;
            }

            return true;
        }

         #endregion

        #region INTERFACE COMANDOS SCRIPT
        
        /// <summary>
        /// After a successful send-and-receive, deletes the local outgoing file if it still exists.
        /// Setting DialogResult on the modal dialog then closes it with OK.
        /// </summary>
        public virtual void OnSucessoCargaDescarga()
        {
            if (Ldx_File.Existe(_pathdescarga + _filedescarga))
                Ldx_File.Deleta(_pathdescarga + _filedescarga);
            _foconex.DialogResult = DialogResult.OK;
        }
        
        /// <summary>
        /// Same cleanup as the combined mode, because this mode also sends the outgoing file.
        /// </summary>
        public virtual void OnSucessoDescarga()
        {
            if (Ldx_File.Existe(_pathdescarga + _filedescarga))
                Ldx_File.Deleta(_pathdescarga + _filedescarga);
            _foconex.DialogResult = DialogResult.OK;
        }
        
        /// <summary>
        /// Upgrade, load and execution leave every file in place and only close the dialog with OK.
        /// </summary>
        public virtual void OnSucessoUpgrade()
        {
            _foconex.DialogResult = DialogResult.OK;
        }
        
        public virtual void OnSucessoCarga()
        {
            _foconex.DialogResult = DialogResult.OK;
        }

        public virtual void OnSucessoExecucao()
        {
            _foconex.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// Routes to the success handler for TpConex. None matches no branch, so nothing happens
        /// and the dialog stays open.
        /// </summary>
        internal void OnSucesso()
        {
            if (TpConex == TpConexao.CargaDescarga)
                OnSucessoCargaDescarga();
            else if (TpConex == TpConexao.Descarga)
                OnSucessoDescarga();
            else if (TpConex == TpConexao.Atualizacao)
                OnSucessoUpgrade();
            else if (TpConex == TpConexao.Carga)
                OnSucessoCarga();
            else if (TpConex == TpConexao.Execucao)
                OnSucessoExecucao();
        }

        /// <summary>
        /// Asks whether to repeat. On no, Abort closes the dialog; on yes, the dialog stays open
        /// with no change in state.
        /// </summary>
        public virtual void OnFalhaCargaDescarga()
        {
            if (!Ldx_MBox.Confirma("Busca de carga e envio de descarga Falhou!\n" +
                                    "Deseja repetir o processo?"))
                _foconex.DialogResult = DialogResult.Abort;
        }
        
        public virtual void OnFalhaDescarga()
        {
            if (!Ldx_MBox.Confirma("Envio de descarga Falhou!\n" +
                                    "Deseja repetir o processo?"))
                _foconex.DialogResult = DialogResult.Abort;
        }
        
        public virtual void OnFalhaUpgrade()
        {
            if (!Ldx_MBox.Confirma("Atualização de Sistema Falhou!\n" +
                                    "Deseja repetir o processo?"))
                _foconex.DialogResult = DialogResult.Abort;
        }
        
        public virtual void OnFalhaCarga()
        {
            if (!Ldx_MBox.Confirma("Busca de Carga Falhou!\n" +
                                    "Deseja repetir o processo?"))
                _foconex.DialogResult = DialogResult.Abort;
        }

        public virtual void OnFalhaExecucao()
        {
            if (!Ldx_MBox.Confirma("A execução Falhou!\n" +
                                    "Deseja repetir o processo?"))
                _foconex.DialogResult = DialogResult.Abort;
        }
        
        /// <summary>
        /// Same routing as OnSucesso, so with None a failure does nothing.
        /// </summary>
        internal void OnFalha()
        {
            if (TpConex == TpConexao.CargaDescarga)
                OnFalhaCargaDescarga();
            else if (TpConex == TpConexao.Descarga)
                OnFalhaDescarga();
            else if (TpConex == TpConexao.Atualizacao)
                OnFalhaUpgrade();
            else if (TpConex == TpConexao.Carga)
                OnFalhaCarga();
            else if (TpConex == TpConexao.Execucao)
                OnFalhaExecucao();

        }

        /// <summary>
        /// Cancel handlers follow the failure pattern: only a no answer closes the dialog with
        /// Abort.
        /// </summary>
        public virtual void OnCancelaCargaDescarga()
        {
            if (!Ldx_MBox.Confirma("Busca de carga e envio de descarga foi cancelado!\n" +
                                    "Deseja repetir o processo?"))
                _foconex.DialogResult = DialogResult.Abort;
        }
        
        public virtual void OnCancelaDescarga()
        {
            if (!Ldx_MBox.Confirma("Envio de descarga foi cancelado!\n" +
                                    "Deseja repetir o processo?"))
                _foconex.DialogResult = DialogResult.Abort;
        }
        
        public virtual void OnCancelaUpgrade()
        {
            if (!Ldx_MBox.Confirma("Atualização de Sistema foi cancelado!\n" +
                                    "Deseja repetir o processo?"))
                _foconex.DialogResult = DialogResult.Abort;
        }
        
        public virtual void OnCancelaCarga()
        {
            if (!Ldx_MBox.Confirma("Busca de Carga foi cancelado!\n" +
                                    "Deseja repetir o processo?"))
                _foconex.DialogResult = DialogResult.Abort;
        }

        public virtual void OnCancelaExecucao()
        {
            if (!Ldx_MBox.Confirma("A execução foi cancelado!\n" +
                                    "Deseja repetir o processo?"))
                _foconex.DialogResult = DialogResult.Abort;
        }

        internal void OnCancela()
        {
            if (TpConex == TpConexao.CargaDescarga)
                OnCancelaCargaDescarga();
            else if (TpConex == TpConexao.Descarga)
                OnCancelaDescarga();
            else if (TpConex == TpConexao.Atualizacao)
                OnCancelaUpgrade();
            else if (TpConex == TpConexao.Carga)
                OnCancelaCarga();
            else if (TpConex == TpConexao.Execucao)
                OnCancelaExecucao();
        }
        
        /// <summary>
        /// Writes two lines: fetch the named DOWNLOAD: entry into path+file if it exists, then
        /// delete that entry. For example, file c.txt and path C:\x\ give "LMMGetIfExists DOWNLOAD:
        /// c.txt C:\x\c.txt". The method is virtual, so a subclass can replace these lines.
        /// </summary>
        public virtual void GeraComandosCarga(IntPtr _Handle, string _FileCarga, string _PathCarga)
        {
            TextFile.writeln(_Handle, "LMMGetIfExists DOWNLOAD: " + _FileCarga +
                                            " " + _PathCarga + _FileCarga);

            TextFile.writeln(_Handle, "LMMDel DOWNLOAD: " + _FileCarga);
        }

        /// <summary>
        /// The send line comes before the fetch, so the outgoing file is written out before the
        /// load is requested in the same session.
        /// </summary>
        public virtual void GeraComandosCargaDescarga(IntPtr _Handle, 
            string _FileCarga, string _PathCarga, string _FileDescarga, string _PathDescarga)
        {
            TextFile.writeln(_Handle, "LMMSend " + _PathDescarga + _FileDescarga +
                                            " UPLOAD: " + _FileDescarga);

            TextFile.writeln(_Handle, "LMMGetIfExists DOWNLOAD: " + _FileCarga +
                                            " " + _PathCarga + _FileCarga);

            TextFile.writeln(_Handle, "LMMDel DOWNLOAD: " + _FileCarga);
        }
        
        public virtual void GeraComandosUpgrade(IntPtr _Handle, string _FileUpgrade)
        {
            TextFile.writeln(_Handle, "LMMGetUpgrade DOWNLOAD: " + _FileUpgrade);
        }
        
        public virtual void GeraComandosDescarga(IntPtr _Handle, string _FileDescarga, string _PathDescarga)
        {
            TextFile.writeln(_Handle, "LMMSend " + _PathDescarga + _FileDescarga +
                                            " UPLOAD: " + _FileDescarga);
        }

        /// <summary>
        /// The four arguments are joined with single spaces and nothing is quoted.
        /// </summary>
        public virtual void GeraComandosExecucao(IntPtr _Handle, int _flag, string _alias, string _imput, string _output)
        {
            TextFile.writeln(_Handle, "LMMEXEC " + _flag.ToString() + " " +
                                                   _alias + " " +
                                                   _imput + " " +
                                                   _output);
        }

        /// <summary>
        /// Rebuilds the script file: log and result-button lines, then the dial block, connect,
        /// time sync, the transfer commands for TpConex, quit and disconnect. Returns false if the
        /// file cannot be created, the default connection has no detail row, or TpConex is None.
        /// </summary>
        internal bool CreateScriptConexao()
        {
            
            // Removing the old file first means rewrite starts from an empty file.
            Ldx_File.Deleta(ScriptLmmc);

            IntPtr hndl = TextFile.rewrite(ScriptLmmc, 1024);
            // A handle of zero or below from rewrite means the file was not opened.
            if (hndl.ToInt64() <= 0)
            {
                Ldx_MBox.Erro("Não é possivel criar arquivo " + ScriptLmmc);
                return false;
            }

            TextFile.writeln(hndl, "LogFile " + LogLmmc);
            // Each result line pairs one of the dialog's three button window handles with the
            // BM_CLICK code.
            TextFile.writeln(hndl, "OnFail " + _foconex.btn_lmmc_Fail.Handle.ToInt32().ToString() + " " +
                                     BM_CLICK.ToString());
            TextFile.writeln(hndl, "OnSuccess " + _foconex.btn_lmmc_ok.Handle.ToInt32().ToString() + " " +
                                     BM_CLICK.ToString());
            TextFile.writeln(hndl, "OnCancel " + _foconex.btn_lmmc_Cancel.Handle.ToInt32().ToString() + " " +
                                     BM_CLICK.ToString());

            // Reads the row for the stored default code, not the combo selection, so changes still
            // unsaved in the dialog are not used.
            string sql = @"SELECT LMM.NUTEL, LMM.DIALUS, LMM.PRVD, LMM.DIALPS, LMM.CDPERF, LMM.DSEMP, LMM.SERVER, LMM.PORTA, LMM.SECRET, LMM.LMUSER, LMM.IDRED, LMM.IDPABX, LMM.NUPABX, LMM.IDSMT, LMM.LMPASS FROM DBLMMC LMM " +
            " WHERE LMM.CDCNX = " + GetCodLmmcCfg().ToString();

            Ldx_DbDataReader tb = _conex.SelectReader(sql);
            if (!tb.IsEmpty)
            {
                // When IDRED is set, no profile, dial or disconnect lines are written, and the
                // script starts at LMMConnect.
                bool sempreativo = tb.FieldByName(DBLMMC_IDRED).AsBoolean;
                bool smartfone = tb.FieldByName(DBLMMC_IDSMT).AsBoolean;
                bool idpabx = tb.FieldByName(DBLMMC_IDPABX).AsBoolean;
                string nupabx = tb.FieldByName(DBLMMC_NUPABX).AsString;

                if (!sempreativo)
                {
                    TextFile.writeln(hndl, "LMMProfile " + tb.FieldByName(DBLMMC_CDPERF).AsString);
                    // Smartphone mode skips the phone number, user and password lines but still
                    // writes the profile and RasDial.
                    if (!smartfone)
                    {
                        // With PABX on, its number is put in front of the phone number. For
                        // example, NUPABX "0" and NUTEL "12345" give "RASPHONENUMBER 012345".
                        TextFile.writeln(hndl, "RASPHONENUMBER " + (idpabx ? nupabx : "") + tb.FieldByName(DBLMMC_NUTEL).AsString);
                        TextFile.writeln(hndl, "RASUSERNAME " + tb.FieldByName(DBLMMC_DIALUS).AsString + _complementologinprovedor);
                        TextFile.writeln(hndl, "RASPASSWORD " + tb.FieldByName(DBLMMC_DIALPS).AsString);
                    }
                    TextFile.writeln(hndl, "RasDial");
                }

                // The company, server, port, secret, login and password are joined with single
                // spaces on one line, in that order.
                TextFile.writeln(hndl, "LMMConnect " +
                                       tb.FieldByName(DBLMMC_DSEMP).AsString + " " +
                                       tb.FieldByName(DBLMMC_SERVER).AsString + " " +
                                       tb.FieldByName(DBLMMC_PORTA).AsString + " " +
                                       tb.FieldByName(DBLMMC_SECRET).AsString + " " +
                                       tb.FieldByName(DBLMMC_USER).AsString + " " +
                                       tb.FieldByName(DBLMMC_PASS).AsString
                                        );
                TextFile.writeln(hndl, "LMMTimeSync");

                // The full-load or update-load file and path are picked by the dialog's
                // rdb_completa state at the moment the script is built.
                switch (TpConex)
                {
                    case TpConexao.Carga:
                        GeraComandosCarga(hndl, 
                                            (_foconex.rdb_completa.Checked ? _filecarga : _filecargaatualiza),
                                            (_foconex.rdb_completa.Checked ? _pathcarga : _pathcargaatualiza));
                        break;
                    case TpConexao.CargaDescarga:
                        GeraComandosCargaDescarga(hndl, 
                                                    (_foconex.rdb_completa.Checked ? _filecarga : _filecargaatualiza), 
                                                    (_foconex.rdb_completa.Checked ? _pathcarga : _pathcargaatualiza), 
                                                    _filedescarga, _pathdescarga);
                        break;
                    case TpConexao.Atualizacao:
                        GeraComandosUpgrade(hndl, _fileupgrade);
                        break;
                    case TpConexao.Descarga:
                        GeraComandosDescarga(hndl, _filedescarga, _pathdescarga);
                        break;
                    case TpConexao.Execucao:
                        GeraComandosExecucao(hndl, _flag, _alias, _pathimput + _fileimput, _pathoutput + _fileoutput);
                        break;
                    // With None, the file is closed as written so far, with no transfer, quit or
                    // disconnect lines, and false is returned.
                    default:
                        Ldx_MBox.Erro("Modo de transmissão não pode ser interpretado!");
                        tb.Dispose();
                        TextFile.close(hndl);
                        return false;
                }

                TextFile.writeln(hndl, "LMMQUIT");
                // Disconnect is written only when the script also dialed, which is the same
                // condition as the dial block.
                if (!sempreativo)
                    TextFile.writeln(hndl, "RasDisconnect");

                TextFile.close(hndl);
            }
            else
            {
                // No detail row for the default code leaves the file with only its header lines.
                tb.Dispose();
                TextFile.close(hndl);
                return false;
            }
            tb.Dispose();
            return true;
        }

        /// <summary>
        /// Confirms the executable is beside the running assembly before launching it, showing an
        /// error and returning false if it is not there.
        /// </summary>
        internal bool ExecuteLMMC()
        {
            if (!Ldx_File.Existe(GetPathAplicacao() + LMMCNETEXE))
            {
                Ldx_MBox.Erro("Executavel lmmcscrnet.exe não está presente na pasta de aplicação!");
                return false;
            }

            return Fenvivik_System.ShellExecute(GetPathAplicacao() + LMMCNETEXE, "", true);
        }

        private string GetPathAplicacao()
        {
             // Directory of the executing assembly with a backslash added, so file names can be
             // appended directly.
             return System.IO.Path.GetDirectoryName(System.Reflection.Assembly.GetExecutingAssembly().Location) + "\\";  
        }
        #endregion
        
        #region METODOS DE CONEXAO PPP

        /// <summary>
        /// Connection modes that choose both the script's transfer commands and which result
        /// handlers run. None is the starting value.
        /// </summary>
        public enum TpConexao {Carga, Descarga, CargaDescarga, Atualizacao, Execucao, None};
        public enum TpTema { Tema1, Tema2 };
        /// <summary>
        /// Atualiza as informações de conexão
        /// </summary>
        public bool AtualizaConexao()
        {
            // Always saves and makes _codconex the default connection.
            return AtualizaConexao(true);
        }

        /// <summary>
        /// Writes phone, port, secret and server from the properties into the _codconex row, using
        /// UPDATE or INSERT. An inserted row leaves its other columns at their field defaults.
        /// Returns false if no row changed, or if the default was requested and could not be set.
        /// </summary>
        private bool AtualizaConexao(bool _setconexpadrao)
        {
            string sql = "";
            if (Existe(_codconex))
            {
                sql = "UPDATE DBLMMC SET"
                            + " NUTEL = '" + TrataAspas(_numfone)
                            + "', PORTA = '" + TrataAspas(_porta)
                            + "', SECRET = '" + TrataAspas(_secret)
                            + "', SERVER = '" + TrataAspas(_server)
                            + "'WHERE CDCNX = " + _codconex.ToString();
            }
            else
            {
                sql = "INSERT INTO DBLMMC( NUTEL,"
                                        + "PORTA,"
                                        + "SECRET,"
                                        + "SERVER,"
                                        + "CDCNX)" 
                                        + " VALUES ('" + TrataAspas(_numfone)
                                        + "', '" + TrataAspas(_porta)
                                        + "', '" + TrataAspas(_secret)
                                        + "', '" + TrataAspas(_server)
                                        + "', " + _codconex.ToString()
                                        + ")";
            }


            // The default is changed only after the row write succeeded.
            if (_conex.Execute(sql) <= 0)
                return false;
            if (_setconexpadrao) if (!SetCodLmmcCfg(_codconex)) return false;
            return true;
        }

        /// <summary>
        /// Copies UserLMMS and SenhaLMMS into every detail row, with no WHERE clause. The result is
        /// ignored, and the login is not lowercased the way Grava does it.
        /// </summary>
        public void AtualizaUserPassAllConexoes()
        {
            string sql = "UPDATE DBLMMC SET" +
                        " LMUSER = '" + TrataAspas(_userlmms) +
                        "', LMPASS = '" + TrataAspas(_senhalmms) +
                         "'";

            _conex.Execute(sql);
        }

        #endregion
    }
}
