/*
 * Keeps the message tables on the connection given to the constructor: it creates or upgrades the
 * outgoing table DBMSGSD, lists incoming messages from DBMSG or outgoing ones from DBMSGSD for a
 * grid, and inserts, updates or deletes outgoing rows. Callers fill the message fields through the
 * internal properties, then call Incluir, Editar or Excluir. ShowMensagemModal hands this same
 * instance to the form through Class_Fo_Mensagem.InicializaForm, so the form reads the list type,
 * filter and selected client from it. SQL is built by concatenation: quoted text goes through
 * TrataAspas, except the message body, which goes through DelSql. The download/upload region
 * registers the DBMSGSD layout with a package dictionary, exports the table, or clears it.
 */
using System;
using System.Windows.Forms;

namespace System.Landix
{
    public class Mensagem
    {

        #region " MENSAGEM SAIDA DETALHE "

        /// <summary>
        /// Column names of the outgoing table; Create_Table_Mensagem and CarregaDicionarioDescarga
        /// declare the same twelve columns with the same sizes, and the INSERT and UPDATE text in
        /// Incluir and Editar spells them out as literals, so a change here must be repeated in all
        /// four places.
        /// </summary>
        const string DBMSGSD = "DBMSGSD";
        const string DBMSGSD_CDMSG = "CDMSG";
        const string DBMSGSD_IDSCL = "IDSCL";
        const string DBMSGSD_CDCL = "CDCL";
        const string DBMSGSD_IDFNC = "IDFNC";
        const string DBMSGSD_CDTO = "CDTO";
        const string DBMSGSD_CDFROM = "CDFROM";
        const string DBMSGSD_CDFNC = "CDFNC";
        const string DBMSGSD_DSMSG = "DSMSG";
        const string DBMSGSD_DTMSG = "DTMSG";
        const string DBMSGSD_DSCL = "DSCL";
        const string DBMSGSD_DSUSU = "DSUSU";
        const string DBMSGSD_IDPCK = "IDPCK";

        #endregion

        #region " MENSAGEM ENTRADA "

        /// <summary>
        /// Names of the incoming table; the queries in this class write DBMSG and its columns as
        /// literals rather than through these constants, so renaming one means editing the SQL text
        /// as well.
        /// </summary>
        const string DBMSG = "DBMSG";
        const string DBMSG_CDMSG = "CDMSG";
        const string DBMSG_IDCL = "IDCL";
        const string DBMSG_CDCL = "CDCL";
        const string DBMSG_DSFROM = "DSFROM";
        const string DBMSG_CDVEND = "CDVEND";
        const string DBMSG_DSFNC = "DSFNC";
        const string DBMSG_DTMSG = "DTMSG";
        const string DBMSG_DSMSG = "DSMSG";
        const string DBMSG_IDLID = "IDLID";

        #endregion

        #region " CLIENTE "

        /// <summary>
        /// DBCL_CDVEND and DBCL_DSRAZ are used as result field names in RepresentanteDoCliente and
        /// RazaoDoCliente, so they must match the column each query selects.
        /// </summary>
        const string DBCL = "DBCL";
        const string DBCL_CDCL = "CDCL";
        const string DBCL_DSRAZ = "DSRAZ";
        const string DBCL_CDVEND = "CDVEND";

        #endregion

        #region " EQUIPE "

        internal const string DBEQP = "DBEQP";
        internal const string DBEQP_CDVEND = "CDVEND";
        internal const string DBEQP_DSVEND = "DSVEND";
        internal const string DBEQP_CDFUNC = "CDFUNC";

        #endregion

        #region " FUNÇÃO "

        internal const string DBFNC = "DBFNC";
        internal const string DBFNC_CDFNC = "CDFNC";
        internal const string DBFNC_DSFUNC = "DSFUNC";
        internal const string DBFNC_CDFCSP = "CDFCSP";
        internal const string DBFNC_IDFUNC = "IDFUNC";

        #endregion

        #region " CONFIGURAÇÃO "

        internal const string DBCFG = "DBCFG";
        internal const string DBCFG_CDVEND = "CDVEND";

        #endregion

        #region " USUARIO "

        internal const string DBUSU = "DBUS";
        internal const string DBUSU_CDUSU = "CDUSU";
        internal const string DBUSU_DSUSU = "DSUSU";

        #endregion

        /// <summary>
        /// Connection used by every query and command here; it is set only in the constructor.
        /// </summary>
        internal Fenvivik_DbConnection _conex;

        /// <summary>
        /// CLIENTE narrows a client list to CodigoClienteSelecionado, but only when the list type
        /// is ENT_CLIENTE or SAID_CLIENTE; with a _GERAL type the filter has no effect.
        /// </summary>
        public enum TPFiltro { NONE, CLIENTE }

        private TPFiltro _tpfiltro;

        internal enum TPCommand { CRIAR, EDITAR, EXCLUIR };

        /// <summary>
        /// Key for Editar, Excluir and AtualizaMensagemNLida; left at 0, those commands target
        /// CDMSG = 0.
        /// </summary>
        private int _codigomensagem;

        /// <summary>
        /// Stored for callers through TPCmd; no method in this class branches on it.
        /// </summary>
        private TPCommand _tpcommand;

        #region " JANELA"

        /// <summary>
        /// ENT_ types read DBMSG and SAID_ types read DBMSGSD; _CLIENTE selects rows whose client
        /// flag is '1' and _GERAL selects rows with '0'.
        /// </summary>
        public enum TPMensagem { ENT_GERAL, ENT_CLIENTE, SAID_GERAL, SAID_CLIENTE }
        private TPMensagem _tpmensagem = TPMensagem.ENT_CLIENTE;

        private bool _validamensagensnlidas = true;

        public bool ValidaMensagensNLidas
        {
            get { return _validamensagensnlidas; }
            set { _validamensagensnlidas = value; }
        }


        #endregion

        #region CODIGO E DESCRICAO

        /// <summary>
        /// "0" stands for no client selected; this value is compared with CDCL when SelectMensagem
        /// filters by client.
        /// </summary>
        private string _codigoclienteselecionado = "0";

        public string CodigoClienteSelecionado
        {
            get { return _codigoclienteselecionado; }
            set { _codigoclienteselecionado = value; }
        }

        private string _descricaoclienteselecionado = "";

        public string DescricaoClienteSelecionado
        {
            get { return _descricaoclienteselecionado; }
            set { _descricaoclienteselecionado = value; }
        }


        #endregion

        #region PARAMENTROS DE INCLUSAO, ALTERACAO E EXCLUIR AS MENSAGENS

        /// <summary>
        /// Parameters for the DBMSGSD write commands; client and user codes default to "0", which
        /// ExisteClienteMensagem reads as no client.
        /// </summary>
        private string _codigocliente = "0";
        private string _codigoremetente = "0";
        private string _codigodestinatario = "0";
        /// <summary>
        /// Written as IDSCL, '1' when true and '0' when false, which is the flag the SAID_ lists
        /// filter on.
        /// </summary>
        private bool _mensagemsobrecliente;
        private string _descricaocliente = "";
        private string _descricaousuario = "";
        private string _descricaomensagem = "";
        private string _identificadorfuncao = "";
        private int _codigofuncao;

        internal string DescricaoUsuario
        {
            get { return _descricaousuario; }
            set { _descricaousuario = value; }
        }

        internal string IdentificadorFuncao
        {
            get { return _identificadorfuncao; }
            set { _identificadorfuncao = value; }
        }

        internal string DescricaoMensagem
        {
            get { return _descricaomensagem; }
            set { _descricaomensagem = value; }
        }

        internal string DescricaoCliente
        {
            get { return _descricaocliente; }
            set { _descricaocliente = value; }
        }

        internal string CodigoDestinatario
        {
            get { return _codigodestinatario; }
            set { _codigodestinatario = value; }
        }

        internal string CodigoRemetente
        {
            get { return _codigoremetente; }
            set { _codigoremetente = value; }
        }

        internal int CodigoFuncao
        {
            get { return _codigofuncao; }
            set { _codigofuncao = value; }
        }

        internal bool MensagemSobreCliente
        {
            get { return _mensagemsobrecliente; }
            set { _mensagemsobrecliente = value; }
        }

        internal int CodigoMensagem
        {
            get { return _codigomensagem; }
            set { _codigomensagem = value; }
        }

        internal string CodigoCliente
        {
            get { return _codigocliente; }
            set { _codigocliente = value; }
        }

        #endregion

        internal enum _TpUser
        {
            USUARIO,
            EQUIPE,
            FUNCAO
        }


        #region PROPRIEDADES DE COMANDO E TIPO DE MENSAGEM

        internal TPCommand TPCmd
        {
            get { return _tpcommand; }
            set { _tpcommand = value; }
        }

        internal TPMensagem TipoMensagem
        {
            get { return _tpmensagem; }
            set { _tpmensagem = value; }
        }
        #endregion

        /// <summary>
        /// Builds or upgrades DBMSGSD on construction; the boolean from Create_Table_Mensagem is
        /// not checked, so an instance is returned even when the upgrade reports failure.
        /// </summary>
        public Mensagem(Fenvivik_DbConnection _cn)
        {
            _conex = _cn;
            Create_Table_Mensagem();
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal; for example
        /// D'AGUA becomes D''AGUA, and null becomes an empty string.
        /// </summary>
        private static string TrataAspas(string _valor)
        {
            return _valor == null ? "" : _valor.Replace("'", "''");
        }

        /// <summary>
        /// Declares the twelve DBMSGSD columns in order, with the trailing comments giving each
        /// one's index, then lets OpenUpgradeTable create or adapt the table; the table object is
        /// disposed on both the failure and the success path.
        /// </summary>
        private bool Create_Table_Mensagem()
        {
            Ldx_EngineTable dbmsgsd = new Ldx_EngineTable(_conex, DBMSGSD);
            dbmsgsd.AddField(new Fenvivik_Field(DBMSGSD_CDMSG, Fenvivik_Enum.DataTypes.Integer, 10, 0, true, "0", true, true)); // 0
            dbmsgsd.AddField(new Fenvivik_Field(DBMSGSD_IDSCL, Fenvivik_Enum.DataTypes.String, 1, 0, false, "0", false, false)); // 1
            dbmsgsd.AddField(new Fenvivik_Field(DBMSGSD_CDCL, Fenvivik_Enum.DataTypes.String, 10, 0, false, "", false, false)); // 2
            dbmsgsd.AddField(new Fenvivik_Field(DBMSGSD_IDFNC, Fenvivik_Enum.DataTypes.String, 1, 0, false, "", false, false)); // 3
            dbmsgsd.AddField(new Fenvivik_Field(DBMSGSD_CDTO, Fenvivik_Enum.DataTypes.String, 10, 0, false, "", false, false)); // 4
            dbmsgsd.AddField(new Fenvivik_Field(DBMSGSD_CDFROM, Fenvivik_Enum.DataTypes.String, 10, 0, false, "", false, false)); // 5
            dbmsgsd.AddField(new Fenvivik_Field(DBMSGSD_CDFNC, Fenvivik_Enum.DataTypes.Integer, 10, 0, false, "", false, false)); // 6
            dbmsgsd.AddField(new Fenvivik_Field(DBMSGSD_DSMSG, Fenvivik_Enum.DataTypes.String, 1000, 0, false, "", false, false)); // 7
            dbmsgsd.AddField(new Fenvivik_Field(DBMSGSD_DTMSG, Fenvivik_Enum.DataTypes.DateTime, 10, 0, false, "0", false, false)); // 8
            dbmsgsd.AddField(new Fenvivik_Field(DBMSGSD_DSCL, Fenvivik_Enum.DataTypes.String, 50, 0, false, "", false, false)); // 9
            dbmsgsd.AddField(new Fenvivik_Field(DBMSGSD_DSUSU, Fenvivik_Enum.DataTypes.String, 50, 0, false, "", false, false)); // 10
            dbmsgsd.AddField(new Fenvivik_Field(DBMSGSD_IDPCK, Fenvivik_Enum.DataTypes.String, 1, 0, false, "", false, false)); // 11
            if (!dbmsgsd.OpenUpgradeTable()) { dbmsgsd.Dispose(); return false; } dbmsgsd.Dispose();
            return true;
        }


        /// <summary>
        /// Counts DBMSG rows whose IDLID is '0'. Only the assignment depends on the if, so the
        /// reader is closed and disposed whether or not it is empty, and an empty reader leaves the
        /// result at 0.
        /// </summary>
        public int NumeroMensagensNLidas()
        {
            int _result = 0;
            string _sql = " SELECT COUNT(IDLID) AS NRO " +
                          " FROM DBMSG WHERE IDLID = '0'";
            Ldx_DbDataReader _reader = _conex.SelectReader(_sql);
            if (!_reader.IsEmpty) _result = _reader.FieldByName("NRO").AsInteger; _reader.Close(); _reader.Dispose();
            return _result;
        }

        public bool ExisteMensagemNLida()
        {
            return NumeroMensagensNLidas() > 0;
        }

        /// <summary>
        /// Filter and type are stored before InicializaForm runs so the form sees them; the form
        /// object is created once, kept in Class_Fo_Mensagem.Form and reused by later calls.
        /// </summary>
        public DialogResult ShowMensagemModal(TPMensagem _mensagem, TPFiltro _filtro)
        {
            _tpfiltro = _filtro;
            _tpmensagem = _mensagem;
            if (Class_Fo_Mensagem.Form == null) { Class_Fo_Mensagem.Form = new Fo_Mensagem(); }
            Class_Fo_Mensagem.InicializaForm(this);
            return Class_Fo_Mensagem.Form.ShowDialog();
        }

        /// <summary>
        /// Chooses the incoming or outgoing query from _tpmensagem, adds the client filter when it
        /// applies, and always orders by DTMSG, newest first.
        /// </summary>
        internal Fenvivik_DbDataTable SelectMensagem()
        {
            string _sql = "";
            if (_tpmensagem == TPMensagem.ENT_CLIENTE || _tpmensagem == TPMensagem.ENT_GERAL)
            {
                #region MONTA O DATATABLE DE ENTRADA

                // SOBRE shows MENSAGEM GERAL when IDCL is '0'; otherwise the client name, falling
                // back to the raw CDCL when the LEFT JOIN finds no DBCL row. PARA falls back the
                // same way from the team name to CDVEND. IDLID '0' shows as NÃO. IDCL is aliased
                // IDSCL so both queries expose the same column name.
                _sql = " SELECT MSG.DSFROM AS DE," +
                              "        (CASE WHEN MSG.IDCL = '0' THEN 'MENSAGEM GERAL' ELSE" +
                              "            (CASE WHEN CL.DSRAZ IS NULL THEN MSG.CDCL ELSE CL.DSRAZ END)" +
                              "        END) AS SOBRE," +
                              "        (CASE WHEN EQP.DSVEND IS NULL THEN MSG.CDVEND ELSE EQP.DSVEND END) AS PARA," +
                              "        MSG.DSFNC AS FUNCAO, " + _conex.DateTimeUnixToDateTime("MSG.DTMSG") + " AS DATA," +
                              "        (CASE WHEN MSG.IDLID = '0' THEN 'NÃO' ELSE 'SIM' END) AS LIDA," +
                              "        MSG.CDMSG AS CDMSG," +
                              "        MSG.IDCL AS IDSCL, " +
                              "        MSG.CDVEND AS CDVEND, " +
                              "        MSG.DSMSG AS DSMSG, " +
                              "        MSG.IDLID AS IDLID, " +
                              "        MSG.CDCL AS CDCL " +
                              "  FROM DBMSG MSG LEFT JOIN DBCL CL" +
                              "        ON (MSG.CDCL = CL.CDCL) LEFT JOIN DBEQP EQP" +
                              "        ON (MSG.CDVEND = EQP.CDVEND)" +
                              "  WHERE MSG.IDCL = '" + (_tpmensagem == TPMensagem.ENT_CLIENTE ? "1" : "0") + "' ";
                // The client filter is added only for ENT_CLIENTE with TPFiltro.CLIENTE; ENT_GERAL
                // rows all have IDCL '0', so a client filter would not apply to them.
                if (_tpfiltro == TPFiltro.CLIENTE && _tpmensagem == TPMensagem.ENT_CLIENTE) { _sql += " AND MSG.CDCL = '" + TrataAspas(_codigoclienteselecionado) + "' "; }
                _sql += " ORDER BY MSG.DTMSG DESC";
                #endregion
            }
            else
            {
                #region MONTA O DATATABLE DE SAIDA

                _sql = " SELECT (CASE WHEN MSG.IDSCL = '0' THEN 'MENSAGEM GERAL' ELSE" +
                              "            (CASE WHEN CL.DSRAZ IS NULL THEN MSG.CDCL ELSE CL.DSRAZ END)" +
                              "        END) AS SOBRE, " +
                              "        (CASE WHEN MSG.IDFNC = 'E' THEN 'EQUIPE' ELSE" +
                              "            (CASE WHEN MSG.IDFNC = 'F' THEN 'TODOS' ELSE MSG.DSUSU END)" +
                              "        END) AS PARA, " +
                              "        (CASE WHEN MSG.IDFNC = 'E' THEN 'EQUIPE' ELSE" +
                              "            (CASE WHEN MSG.IDFNC = 'U' THEN 'USUARIO' ELSE FNC.DSFUNC END)" +
                              "        END) AS FUNCAO, " + _conex.DateTimeUnixToDateTime(" MSG.DTMSG") +
                              " AS DATA, " +
                              "        MSG.CDMSG AS CDMSG, " +
                              "         MSG.CDFNC AS CDFNC, " +
                              "         MSG.CDTO AS CDTO, " +
                              "         MSG.IDSCL AS IDSCL, " +
                              "         MSG.IDFNC AS IDFNC, " +
                              "         MSG.DSMSG AS DSMSG, " +
                              "         MSG.CDCL AS CDCL " +
                              " FROM DBMSGSD MSG LEFT JOIN DBCL CL" +
                              "        ON (MSG.CDCL = CL.CDCL) LEFT JOIN DBFNC FNC" +
                              "        ON (MSG.CDFNC = FNC.CDFNC) " +
                              " WHERE MSG.IDSCL = '" + (_tpmensagem == TPMensagem.SAID_CLIENTE ? "1" : "0") + "' ";
                // Same rule as the incoming branch: the client filter is applied only to
                // SAID_CLIENTE with TPFiltro.CLIENTE.
                if (_tpfiltro == TPFiltro.CLIENTE && _tpmensagem == TPMensagem.SAID_CLIENTE) { _sql += " AND MSG.CDCL = '" + TrataAspas(_codigoclienteselecionado) + "' "; }
                _sql += " ORDER BY MSG.DTMSG DESC";

                #endregion
            }
            // Names the table MSG and passes AfterFillMsg to SelectTable as a callback.
            return _conex.SelectTable(_sql, "MSG", AfterFillMsg);
        }

        /// <summary>
        /// Callback given to SelectTable; it calls AddCollumn for DATA as a DateTime column,
        /// passing the current time, while the query already supplies a DATA alias converted by
        /// DateTimeUnixToDateTime.
        /// </summary>
        private void AfterFillMsg(Fenvivik_DbDataTable _dt)
        {
            _dt.AddCollumn("DATA", Fenvivik_Enum.DataTypes.DateTime, DateTime.Now);
        }

        /// <summary>
        /// Returns "0" when no client is set or the client code has no DBCL row; otherwise returns
        /// the client's CDVEND.
        /// </summary>
        internal string RepresentanteDoCliente()
        {
            string _result = "0";
            if (ExisteClienteMensagem())
            {
                string _sql = " SELECT CDVEND FROM DBCL WHERE CDCL = '" + TrataAspas(_codigocliente) + "'";
                Ldx_DbDataReader _reader = _conex.SelectReader(_sql);
                if (!_reader.IsEmpty) _result = _reader.FieldByName(DBCL_CDVEND).AsString; _reader.Close(); _reader.Dispose();
            }
            return _result;
        }

        /// <summary>
        /// Returns an empty string when no client is set or none is found; otherwise returns the
        /// client's DSRAZ.
        /// </summary>
        internal string RazaoDoCliente()
        {
            string _result = "";
            if (ExisteClienteMensagem())
            {
                string _sql = " SELECT DSRAZ FROM DBCL WHERE CDCL = '" + TrataAspas(_codigocliente) + "'";
                Ldx_DbDataReader _reader = _conex.SelectReader(_sql);
                if (!_reader.IsEmpty) _result = _reader.FieldByName(DBCL_DSRAZ).AsString; _reader.Close(); _reader.Dispose();
            }
            return _result;
        }

        /// <summary>
        /// Trimming makes " 0 " count as no client, while an empty string still counts as a client.
        /// </summary>
        internal bool ExisteClienteMensagem()
        {
            return (_codigocliente.Trim() != "0");
        }

        /// <summary>
        /// CDMSG is left out of the column list. IDSCL comes from MensagemSobreCliente, CDFNC is
        /// written as a bare integer, DTMSG is stamped with the current time through
        /// DateTimeToDateTimeUnix, and IDPCK is always '1'. Returns true when Execute reports at
        /// least one affected row.
        /// </summary>
        internal bool Incluir()
        {
            string _command = " INSERT INTO DBMSGSD(IDSCL, CDCL, IDFNC, CDTO, CDFROM, CDFNC, DSMSG, DTMSG, DSCL, DSUSU, IDPCK) "+
                              " VALUES ('" + (_mensagemsobrecliente ? "1" : "0") +
                              "', '" + TrataAspas(_codigocliente.ToString()) +
                              "', '" + TrataAspas(_identificadorfuncao) +
                              "', '" + TrataAspas(_codigodestinatario) +
                              "', '" + TrataAspas(_codigoremetente) +
                              "', " + _codigofuncao.ToString() +
                              ", '" + new Fenvivik_Object(_descricaomensagem).DelSql().AsString + 
                              "', " + _conex.DateTimeToDateTimeUnix(DateTime.Now) +
                              ", '" + TrataAspas(_descricaocliente) +
                              "', '" + TrataAspas(_descricaousuario) + "', '1')";
            return _conex.Execute(_command) > 0;
        }

        /// <summary>
        /// Rewrites every column of the row whose CDMSG equals CodigoMensagem, restamping DTMSG
        /// with the current time and setting IDPCK back to '1'; returns false when no row matches
        /// the key.
        /// </summary>
        internal bool Editar()
        {
            string _command = " UPDATE DBMSGSD SET IDSCL = '" + (_mensagemsobrecliente ? "1" : "0") +
                              "', CDCL = '" + TrataAspas(_codigocliente.ToString()) +
                              "', IDFNC = '" + TrataAspas(_identificadorfuncao) +
                              "', CDTO = '" + TrataAspas(_codigodestinatario) +
                              "', CDFROM = '" + TrataAspas(_codigoremetente) +
                              "', CDFNC = " + _codigofuncao.ToString() +
                              ", DSMSG = '" + new Fenvivik_Object(_descricaomensagem).DelSql().AsString + 
                              "', DTMSG = " + _conex.DateTimeToDateTimeUnix(DateTime.Now) +
                              ", DSCL = '" + TrataAspas(_descricaocliente) +
                              "', DSUSU = '" + TrataAspas(_descricaousuario) +
                              "', IDPCK = '1' " +
                              " WHERE CDMSG = " + _codigomensagem.ToString();
            return _conex.Execute(_command) > 0;
        }

        /// <summary>
        /// Deletes the single outgoing row keyed by CodigoMensagem; returns false when no row
        /// matches.
        /// </summary>
        internal bool Excluir()
        {
            string _command = " DELETE FROM DBMSGSD WHERE CDMSG = " + _codigomensagem.ToString();
            return _conex.Execute(_command) > 0;
        }

        /// <summary>
        /// Sets IDLID to '1' on the incoming message, which takes it out of the count in
        /// NumeroMensagensNLidas.
        /// </summary>
        internal bool AtualizaMensagemNLida()
        {
            string _command = " UPDATE DBMSG SET IDLID = '1' WHERE CDMSG = " + _codigomensagem.ToString();
            return _conex.Execute(_command) > 0;
        }

        /// <summary>
        /// _caixaentrada picks DBMSG when true and DBMSGSD when false; the result is whatever
        /// _conex.Select returns for the query.
        /// </summary>
        public bool ExisteMensagemCliente(string _CDCL, bool _caixaentrada)
        {
            string _sql = "";
            if (_caixaentrada)
            {
                _sql = " SELECT CDCL FROM DBMSG WHERE CDCL = '" + TrataAspas(_CDCL) + "'";
            }
            else
            {
                _sql = " SELECT CDCL FROM DBMSGSD WHERE CDCL = '" + TrataAspas(_CDCL) + "'";
            }
            return _conex.Select(_sql);
        }

        #region " CONTROLE DE DOWNLOAD/UPLOAD "

        /// <summary>
        /// Drops any existing dictionary entry for DBMSGSD before re-adding the same twelve
        /// columns, types and sizes that Create_Table_Mensagem declares, so the entry is rebuilt
        /// rather than added to; always returns true.
        /// </summary>
        public bool CarregaDicionarioDescarga()
        {
            Ldx_PckEd PckEd = new Ldx_PckEd(_conex);
            PckEd.DeleteTable(DBMSGSD);
            PckEd.AddField(DBMSGSD, DBMSGSD_CDMSG, Fenvivik_Enum.DataTypes.Integer, 10, 0, Fenvivik_Enum.Flags.None);
            PckEd.AddField(DBMSGSD, DBMSGSD_IDSCL, Fenvivik_Enum.DataTypes.String, 1, 0, Fenvivik_Enum.Flags.None);
            PckEd.AddField(DBMSGSD, DBMSGSD_CDCL, Fenvivik_Enum.DataTypes.String, 10, 0, Fenvivik_Enum.Flags.None);
            PckEd.AddField(DBMSGSD, DBMSGSD_IDFNC, Fenvivik_Enum.DataTypes.String, 1, 0, Fenvivik_Enum.Flags.None);
            PckEd.AddField(DBMSGSD, DBMSGSD_CDTO, Fenvivik_Enum.DataTypes.String, 10, 0, Fenvivik_Enum.Flags.None);
            PckEd.AddField(DBMSGSD, DBMSGSD_CDFROM, Fenvivik_Enum.DataTypes.String, 10, 0, Fenvivik_Enum.Flags.None);
            PckEd.AddField(DBMSGSD, DBMSGSD_CDFNC, Fenvivik_Enum.DataTypes.Integer, 10, 0, Fenvivik_Enum.Flags.None);
            PckEd.AddField(DBMSGSD, DBMSGSD_DSMSG, Fenvivik_Enum.DataTypes.String, 1000, 0, Fenvivik_Enum.Flags.None);
            PckEd.AddField(DBMSGSD, DBMSGSD_DTMSG, Fenvivik_Enum.DataTypes.DateTime, 10, 0, Fenvivik_Enum.Flags.None);
            PckEd.AddField(DBMSGSD, DBMSGSD_DSCL, Fenvivik_Enum.DataTypes.String, 50, 0, Fenvivik_Enum.Flags.None);
            PckEd.AddField(DBMSGSD, DBMSGSD_DSUSU, Fenvivik_Enum.DataTypes.String, 50, 0, Fenvivik_Enum.Flags.None);
            PckEd.AddField(DBMSGSD, DBMSGSD_IDPCK, Fenvivik_Enum.DataTypes.String, 1, 0, Fenvivik_Enum.Flags.None);
            return true; 
        }

        /// <summary>
        /// Selects every DBMSGSD row; the answer depends only on what _conex.Select returns for the
        /// query.
        /// </summary>
        public bool ExisteMensagemSaida()
        {
            string _sql = " SELECT CDCL FROM DBMSGSD";
            return _conex.Select(_sql);
        }

        /// <summary>
        /// Removes every outgoing row; the count returned by Execute is not used.
        /// </summary>
        public void ExcluiMensagemSaida()
        {
            string _sql = " DELETE FROM DBMSGSD";
            _conex.Execute(_sql);
        }

        /// <summary>
        /// Drops DBMSGSD through the package object; Create_Table_Mensagem, which runs in the
        /// constructor, is what builds the table again.
        /// </summary>
        public void DropTableMensagemSaida()
        {
            Ldx_PckOD PckOD = new Ldx_PckOD(_conex);
            PckOD.DropTable(DBMSGSD);
        }

        /// <summary>
        /// With no outgoing rows there is nothing to attach and it returns true; otherwise it
        /// returns the result of ExpAnexarTabela for DBMSGSD.
        /// </summary>
        public bool GeraArquivoDescargaMensagemSaida()
        {
            if (ExisteMensagemSaida())
            {
                Ldx_PckEd PckEd = new Ldx_PckEd(_conex);
                return PckEd.ExpAnexarTabela(DBMSGSD);
            }
            return true;
        }

        #endregion
    }
}
