/*
 * Runs the dialog that creates, edits or deletes a Mensagem. InicializaForm stores the message and
 * fills the client label, the function combo and the text, then sets the button caption for the
 * command. The function combo holds real functions plus two pseudo-rows, 9999 (users) and 9998
 * (team). Choosing one reloads the recipient combo through ChangeComboFuncao. The checkbox
 * handlers then enable or disable the other controls, and _lockchange stops events raised by these
 * programmatic changes from re-entering. ExecuteMsg copies the choices into the message and saves
 * it. All state is static and shared, so Form must be set before InicializaForm, and
 * DestroyCloseForm releases the tables.
 */
using System.Landix;
using System.Data;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Windows.Forms;

namespace System.Landix
{
    /// <summary>
    /// Envia mensagens excluí/edita/cria mensagens
    /// </summary>
    internal static class Class_Fo_MensagemExec
    {
        //Controles private
        private static bool _firstload = true;
        /// <summary>
        /// Set while code changes controls, so the Change* handlers return at once instead of
        /// reacting to their own updates.
        /// </summary>
        private static bool _lockchange = false;
        /// <summary>
        /// Every method reads controls through this, so it must be assigned before any other member
        /// is called.
        /// </summary>
        private static Fo_MensagemExec _form;
        private static Mensagem _mensagem;
        /// <summary>
        /// Rows behind cbx_funcao, in the same order, so a combo SelectedIndex is used directly as
        /// this table's Position.
        /// </summary>
        private static Fenvivik_DbDataTable DTFUNCAO;
        /// <summary>
        /// Rows behind cbx_destinatario, rebuilt on every function change, with the columns COD and
        /// DES.
        /// </summary>
        private static Fenvivik_DbDataTable DTDESTINO;

        internal static Fo_MensagemExec Form
        {
            
            get
            {
                return _form;
            }
            set
            {
                _form = value;
            }
        }

        internal static void InicializaForm(Mensagem mensagem)
        {
            // Everything below reads the stored message, so it is assigned first.
            _mensagem = mensagem;
            // While this is true, ChangeComboFuncao restores the stored recipient and the "all of
            // function" check from the message.
            _firstload = true;
            // Enables every field first, so a form last used for deletion does not stay locked.
            StatusCampos(true);
            // Leaves _lockchange set; CarregaComboFuncao, called next, sets it and clears it
            // itself.
            CarregaDadosCliente(_mensagem.MensagemSobreCliente);
            CarregaComboFuncao();
            Form.txt_obs.Text = _mensagem.DescricaoMensagem;
            Form.cbx_funcao.Focus();
            // Checked after loading, so in delete mode the saved data is shown but cannot be
            // changed.
            if (_mensagem.TPCmd == Mensagem.TPCommand.EXCLUIR)
                StatusCampos(false); 
            Form.btn_ok.Visible = true;
            if (_mensagem.TPCmd == Mensagem.TPCommand.CRIAR)
                Form.btn_ok.Text = "Incluir";
            else if (_mensagem.TPCmd == Mensagem.TPCommand.EDITAR)
                Form.btn_ok.Text = "Editar";
            else if (_mensagem.TPCmd == Mensagem.TPCommand.EXCLUIR)
                Form.btn_ok.Text = "Excluir";
            // From here on, handler calls come from the user and no longer restore the values
            // stored in the message.
            _firstload = false;
        }

        //Rotinas de carregamento de combos e checks
        private static void CarregaComboFuncao()
        {
            _lockchange = true;
            // Frees the table from an earlier run before replacing it.
            if (DTFUNCAO != null)
                DTFUNCAO.Dispose();

            // A constant query gives the table its three columns and its first row, the USUARIOS
            // pseudo-row with code 9999 and identifier 'U'.
            string _sql = "SELECT 9999 AS CDFNC, 'U' AS IDFNC, 'USUARIOS' AS DSFUNC";
            DTFUNCAO = _mensagem._conex.SelectTable(_sql, "DBFNC");

            _sql = " SELECT CDFUNC FROM DBEQP WHERE CDVEND IN (" +
                                             "  SELECT CDVEND FROM DBCFG)";

            // Stays "0" when DBCFG has no seller in DBEQP, so the IN (...) lists below hold only
            // 0.
            string funcvendain = "0";
            Ldx_DbDataReader _reader = _mensagem._conex.SelectReader(_sql);
            if (!_reader.IsEmpty)
                funcvendain = _reader.FieldByName("CDFUNC").AsString;

            _reader.Close();

            // Adds the functions whose CDFNC is the CDFCSP of the seller's function.
            _sql = " SELECT CDFNC, IDFUNC, DSFUNC FROM DBFNC WHERE CDFNC IN (" +
                                                "  SELECT CDFCSP FROM DBFNC WHERE CDFNC IN ( " + funcvendain + "))";
            _reader = _mensagem._conex.SelectReader(_sql);
            if (!_reader.IsEmpty)
            {
                do
                {
                    DTFUNCAO.Append();
                    DTFUNCAO.FieldByName("CDFNC").AsInteger = _reader.FieldByName("CDFNC").AsInteger;
                    DTFUNCAO.FieldByName("IDFNC").AsString = _reader.FieldByName("IDFUNC").AsString;
                    DTFUNCAO.FieldByName("DSFUNC").AsString = _reader.FieldByName("DSFUNC").AsString;
                    DTFUNCAO.Post();
                } while (_reader.Next());
            }
            _reader.Close();

            // Adds the functions whose CDFCSP is the seller's function.
            _sql = " SELECT CDFNC, IDFUNC, DSFUNC FROM DBFNC WHERE CDFNC IN (" +
                                                "  SELECT CDFNC FROM DBFNC WHERE CDFCSP IN ( " + funcvendain + "))";
            _reader = _mensagem._conex.SelectReader(_sql);
            if (!_reader.IsEmpty)
            {
                do
                {
                    DTFUNCAO.Append();
                    DTFUNCAO.FieldByName("CDFNC").AsInteger = _reader.FieldByName("CDFNC").AsInteger;
                    DTFUNCAO.FieldByName("IDFNC").AsString = _reader.FieldByName("IDFUNC").AsString;
                    DTFUNCAO.FieldByName("DSFUNC").AsString = _reader.FieldByName("DSFUNC").AsString;
                    DTFUNCAO.Post();
                } while (_reader.Next());
            }
            _reader.Close();
            _reader.Dispose();


            // If at least one function has the seller's function as CDFCSP, the EQUIPE pseudo-row
            // (9998, 'E') is added at the end.
            _sql = " SELECT CDFNC AS CDFNC" +
                   " FROM DBFNC" +
                   " WHERE CDFCSP = " + funcvendain;

            if (_mensagem._conex.Select(_sql))
            {
                DTFUNCAO.Append();
                DTFUNCAO.FieldByName("CDFNC").AsInteger = 9998;
                DTFUNCAO.FieldByName("IDFNC").AsString = "E";
                DTFUNCAO.FieldByName("DSFUNC").AsString = "EQUIPE";
                DTFUNCAO.Post();
            }

            Form.cbx_funcao.DisplayMember = "DSFUNC";
            Form.cbx_funcao.ValueMember = "CDFNC";
            Form.cbx_funcao.DataSource = DTFUNCAO.DataSource;

            // With only the USUARIOS row there is nothing to choose, so the stored choice is
            // restored only when more rows exist. For example, IdentificadorFuncao "E" selects
            // 9998, and "U" selects 9999.
            if (DTFUNCAO.RecordCount > 1)
            {
                // Mono's combo matches the value with Equals, so it is given in the column's own
                // type (Int64 on SQLite).
                Type _tipo = DTFUNCAO.DataSource.Columns["CDFNC"].DataType;
                if (_mensagem.IdentificadorFuncao == "U")
                    Form.cbx_funcao.SelectedValue = Convert.ChangeType(9999, _tipo);
                else if (_mensagem.IdentificadorFuncao == "E")
                    Form.cbx_funcao.SelectedValue = Convert.ChangeType(9998, _tipo);
                else Form.cbx_funcao.SelectedValue = Convert.ChangeType(_mensagem.CodigoFuncao, _tipo);
            }

            _lockchange = false;
            // Handler events were blocked during binding, so it is called once by hand to fill the
            // recipient combo for the selected function.
            ChangeComboFuncao();
        }

        internal static void ChangeComboFuncao()
        {
            if (_lockchange) return;
            if (Form.cbx_funcao.SelectedIndex < 0) return;
            _lockchange = true;

            // Relies on the combo and DTFUNCAO having the same row order.
            DTFUNCAO.Position = Form.cbx_funcao.SelectedIndex;
            int _cdfnc = DTFUNCAO.FieldByName("CDFNC").AsInteger;
            // 9999 lists the DBUS users. The "all" check does not apply to them, and the client
            // check is offered when the message has a client.
            if (_cdfnc == 9999)
            {
                Form.cbx_destinatario.Enabled = true;
                CarregaComboDestinatario(Mensagem._TpUser.USUARIO, 0);
                Form.ckb_funcao.Checked = false;
                Form.ckb_funcao.Enabled = false;
                if (_mensagem.ExisteClienteMensagem())
                    Form.ckb_cliente.Enabled = true;
            }
            else if (_cdfnc == 9998)
            {
                // 9998 lists the sellers configured in DBCFG and never allows the client check.
                CarregaComboDestinatario(Mensagem._TpUser.EQUIPE, 0);
                Form.cbx_destinatario.Enabled = true;
                Form.ckb_funcao.Checked = false;
                Form.ckb_funcao.Enabled = false;
                Form.ckb_cliente.Checked = false;
                Form.ckb_cliente.Enabled = false;
            }
            else
            {
                // Any other code lists the DBEQP sellers whose CDFUNC is that code.
                CarregaComboDestinatario(Mensagem._TpUser.FUNCAO, _cdfnc);
                Form.ckb_funcao.Checked = false;
                Form.cbx_destinatario.Enabled = true;
                // A stored identifier "F" means the message went to the whole function, so on
                // first load the check is restored and the recipient combo is locked.
                if ((_mensagem.IdentificadorFuncao == "F") && (_firstload == true))
                {
                    Form.ckb_funcao.Checked = true;
                    Form.cbx_destinatario.Enabled = false;
                }
                Form.ckb_cliente.Checked = false;
                Form.ckb_cliente.Enabled = false;
                if (_mensagem.ExisteClienteMensagem())
                    Form.ckb_cliente.Enabled = true;
                Form.ckb_funcao.Enabled = true;
                // With zero or one recipient, "all of function" would add nothing, so the check is
                // disabled and cleared.
                if (DTDESTINO.RecordCount <= 1)
                {
                    Form.ckb_funcao.Enabled = false;
                    Form.ckb_funcao.Checked = false;
                }
            }
            // "0" means no stored recipient. After the first load, the combo keeps whatever
            // binding selected.
            if ((_mensagem.CodigoDestinatario != "0") && (_firstload == true))
            {
                Form.cbx_destinatario.SelectedValue = _mensagem.CodigoDestinatario;
            }
            _lockchange = false;
        }

        internal static void ChangeCkeckTodos()
        {
            if (_lockchange) return;
            _lockchange = true;
            if (Form.ckb_funcao.Checked == true)
            {
                Form.cbx_destinatario.Text = "TODOS";
                Form.cbx_destinatario.Enabled = false;
                Form.ckb_cliente.Checked = false;
            }
            else
            {
                Form.cbx_destinatario.Enabled = true;
                // Unchecking goes back to the first recipient, if there is one.
                if (Form.cbx_destinatario.Items.Count > 0)
                    Form.cbx_destinatario.SelectedIndex = 0;
                if (_mensagem.ExisteClienteMensagem())
                    Form.ckb_cliente.Enabled = true;
            }
            _lockchange = false;
        }

        internal static void ChangeCheckCliente()
        {
            if (_lockchange) return;
            if (Form.cbx_funcao.SelectedIndex < 0) return;
            DTFUNCAO.Position = Form.cbx_funcao.SelectedIndex;
            int _cdfnc = DTFUNCAO.FieldByName("CDFNC").AsInteger;
            _lockchange = true;
            // For USUARIOS the recipient stays free to choose. For other functions a link between
            // client and function must be found, or the check is undone with an alert.
            if (Form.ckb_cliente.Checked == true)
            {
                if (_cdfnc == 9999)
                {
                    Form.ckb_funcao.Checked = false;
                    Form.cbx_destinatario.Enabled = true;
                }
                else
                {
                    if (ResponsavelCliente())
                    {
                        Form.ckb_funcao.Checked = false;
                        Form.cbx_destinatario.Enabled = false;
                    }
                    else
                    {
                        Ldx_MBox.Alerta("Não foi possivel encontrar relação do cliente com esta função!");
                        Form.ckb_cliente.Checked = false;
                    }
                }
            }
            else
                Form.cbx_destinatario.Enabled = true;

            _lockchange = false;
        }

        /// <summary>
        /// Succeeds in two ways. If the sender code (CodigoRemetente) is in the current recipient
        /// list, that row is selected. Otherwise the sender's DBEQP function is looked up,
        /// defaulting to "0", and a DBFNC row is required whose CDFNC is that function and whose
        /// CDFCSP is the selected function. For example, sender 15 not in the list with function 3,
        /// and selected function 7, needs a row with CDFNC 3 and CDFCSP 7.
        /// </summary>
        private static bool ResponsavelCliente()
        {
            // With no client on the message, there is no link to check.
            if (!_mensagem.ExisteClienteMensagem()) return false;
            string _vend = _mensagem.CodigoRemetente;
            if (DTDESTINO.Locate("COD = " + _vend))
            {
                Form.cbx_destinatario.Enabled = true;
                Form.cbx_destinatario.SelectedValue = DTDESTINO.FieldByName("COD").AsInteger;
                return true;
            }

            string _sql = " SELECT CDFUNC FROM DBEQP WHERE CDVEND = " + _vend;
            Ldx_DbDataReader _reader = _mensagem._conex.SelectReader(_sql);
            string _cdfunc = "0";
            if (!_reader.IsEmpty)
                _cdfunc = _reader.FieldByName("CDFUNC").AsString;
            _reader.Close();
            _reader.Dispose();

            if (Form.cbx_funcao.SelectedIndex < 0) return false;
            DTFUNCAO.Position = (Form.cbx_funcao.SelectedIndex);
            int _funcalvo = DTFUNCAO.FieldByName("CDFNC").AsInteger;

            _sql = " SELECT CDFNC FROM DBFNC WHERE CDFNC = " + _cdfunc + " AND CDFCSP = " + _funcalvo;

            return _mensagem._conex.Select(_sql);

        }

        private static void CarregaComboDestinatario(Mensagem._TpUser _user, int CDFUNC)
        {
            // Each query names its columns COD and DES, so the combo binding below is the same for
            // all three lists.
            string _sql = "";
            if (_user == Mensagem._TpUser.USUARIO)
                _sql = " SELECT CDUSU AS COD, DSUSU AS DES " +
                       " FROM DBUS" +
                       " ORDER BY DSUSU";
            else if (_user == Mensagem._TpUser.EQUIPE)
            {
                _sql = " SELECT CDVEND AS COD, DSVEND AS DES " +
                       " FROM DBEQP" +
                       " WHERE CDVEND IN (" +
                       "  SELECT CDVEND FROM DBCFG)" +
                       " ORDER BY DSVEND";
            }
            else if (_user == Mensagem._TpUser.FUNCAO)
                _sql = " SELECT CDVEND AS COD, DSVEND AS DES " +
                       " FROM DBEQP" +
                       " WHERE CDFUNC = " + CDFUNC.ToString() +
                       " ORDER BY DSVEND";

            // Frees the earlier recipient table before rebinding, because this runs on every
            // function change.
            if (DTDESTINO != null)
                DTDESTINO.Dispose();

            DTDESTINO = _mensagem._conex.SelectTable(_sql, "DBDEST");
            Form.cbx_destinatario.DisplayMember = "DES";
            Form.cbx_destinatario.ValueMember = "COD";
            Form.cbx_destinatario.DataSource = DTDESTINO.DataSource;
        }

        private static void StatusCampos(bool _status)
        {
            Form.cbx_destinatario.Enabled = _status;
            Form.cbx_funcao.Enabled = _status;
            Form.ckb_cliente.Enabled = _status;
            Form.ckb_funcao.Enabled = _status;
            // Text is made read-only rather than disabled, so it can still be read and scrolled.
            Form.txt_obs.ReadOnly = !_status;
        }

        private static void CarregaDadosCliente(bool Check)
        {
            _lockchange = true;
            // The client checkbox is enabled only when the message actually has a client,
            // otherwise it shows the placeholder text.
            Form.ckb_cliente.Checked = Check;
            Form.ckb_cliente.Enabled = false;
            Form.lbl_cliente.Text = "<Cliente não selecionado>.";
            if (_mensagem.ExisteClienteMensagem())
            {
                Form.ckb_cliente.Enabled = true;
                Form.lbl_cliente.Text = _mensagem.DescricaoCliente;
            }
        }

        //Rotinas de Execução
        private static bool VerificaIncAlt()
        {
            // Checks the function, then the recipient, then a non-blank body. Focus moves to the
            // first field that fails.
            if(Form.cbx_funcao.SelectedIndex < 0)
            {
                Ldx_MBox.Alerta("Selecione uma função!");
                Form.cbx_funcao.Focus();
                return false;
            }
            if (Form.cbx_destinatario.SelectedIndex < 0)
            {
                Ldx_MBox.Alerta("Selecione um destinatario!");
                Form.cbx_destinatario.Focus();
                return false;
            }
            if (Form.txt_obs.Text.Trim().Length <= 0)
            {
                Ldx_MBox.CampoEmBranco("Corpo da Mensagem!");
                Form.txt_obs.Focus();
                return false;
            }
            return true;
        }
        private static bool Incluir()
        {
            // The same copy-and-save steps are repeated in Editar, which differs only in the
            // Mensagem method it calls.
            if (!VerificaIncAlt()) return false;
            _mensagem.MensagemSobreCliente = Form.ckb_cliente.Checked;
            DTFUNCAO.Position = Form.cbx_funcao.SelectedIndex;
            _mensagem.CodigoFuncao = DTFUNCAO.FieldByName("CDFNC").AsInteger;
            // The pseudo-rows are not real functions, so they are stored as function code 0. Their
            // 'U' or 'E' identifier, set below, keeps them apart.
            if (_mensagem.CodigoFuncao == 9999 || _mensagem.CodigoFuncao == 9998)
                _mensagem.CodigoFuncao = 0;
            DTDESTINO.Position = Form.cbx_destinatario.SelectedIndex;
            _mensagem.CodigoDestinatario = DTDESTINO.FieldByName("COD").AsString;
            _mensagem.DescricaoMensagem = Form.txt_obs.Text.Trim();
            _mensagem.DescricaoUsuario = DTDESTINO.FieldByName("DES").AsString;
            _mensagem.IdentificadorFuncao = DTFUNCAO.FieldByName("IDFNC").AsString;
            // "F" overrides the row's identifier when the message goes to the whole function.
            if (Form.ckb_funcao.Checked == true)
                _mensagem.IdentificadorFuncao = "F";
            // The output type and the list refresh happen only after the save succeeds. A failed
            // save leaves the dialog open with its data.
            if (_mensagem.Incluir())
            {
                // The output type becomes client-related when the client check is set, and general
                // otherwise.
                _mensagem.TipoMensagem = Mensagem.TPMensagem.SAID_GERAL;
                if (Form.ckb_cliente.Checked == true)
                    _mensagem.TipoMensagem = Mensagem.TPMensagem.SAID_CLIENTE;
                Class_Fo_Mensagem.InicializaForm(_mensagem); 
                return true;
            }
            return false;
        }
        private static bool Editar()
        {
            if (!VerificaIncAlt()) return false;
            _mensagem.MensagemSobreCliente = Form.ckb_cliente.Checked;
            DTFUNCAO.Position = Form.cbx_funcao.SelectedIndex;
            _mensagem.CodigoFuncao = DTFUNCAO.FieldByName("CDFNC").AsInteger;
            if (_mensagem.CodigoFuncao == 9999 || _mensagem.CodigoFuncao == 9998)
                _mensagem.CodigoFuncao = 0;
            DTDESTINO.Position = Form.cbx_destinatario.SelectedIndex;
            _mensagem.CodigoDestinatario = DTDESTINO.FieldByName("COD").AsString;
            _mensagem.DescricaoMensagem = Form.txt_obs.Text.Trim();
            _mensagem.DescricaoUsuario = DTDESTINO.FieldByName("DES").AsString;
            _mensagem.IdentificadorFuncao = DTFUNCAO.FieldByName("IDFNC").AsString;
            if (Form.ckb_funcao.Checked == true)
                _mensagem.IdentificadorFuncao = "F";
            if (_mensagem.Editar())
            {
                _mensagem.TipoMensagem = Mensagem.TPMensagem.SAID_GERAL;
                if (Form.ckb_cliente.Checked == true)
                    _mensagem.TipoMensagem = Mensagem.TPMensagem.SAID_CLIENTE;
                Class_Fo_Mensagem.InicializaForm(_mensagem); 
                return true;
            }
            return false;
        }
        private static bool Excluir()
        {
            // Nothing is deleted unless the user confirms.
            if (Ldx_MBox.Confirma("Deseja Excluir Mensagem!"))
            {
                if (_mensagem.Excluir())
                {
                    _mensagem.TipoMensagem = Mensagem.TPMensagem.SAID_GERAL;
                    if (Form.ckb_cliente.Checked == true)
                        _mensagem.TipoMensagem = Mensagem.TPMensagem.SAID_CLIENTE;
                    Class_Fo_Mensagem.InicializaForm(_mensagem); 
                    return true;
                }
            }
            return false;
        }

        internal static bool ExecuteMsg()
        {
            // Any command other than CRIAR or EDITAR is treated as a delete.
            if (_mensagem.TPCmd == Mensagem.TPCommand.CRIAR)
                return Incluir();
            else if (_mensagem.TPCmd == Mensagem.TPCommand.EDITAR)
                return Editar();
            else return Excluir();
        }

        internal static void DestroyCloseForm()
        {
            // Blocks handlers that could fire while the bound tables are disposed.
            _lockchange = true;
            if (DTFUNCAO != null)
                DTFUNCAO.Dispose();
            if (DTDESTINO != null)
                DTDESTINO.Dispose();
            _lockchange = false;
            // Set to null so the next initialization does not dispose them again.
            DTFUNCAO = null;
            DTDESTINO = null;
        }
    }
}
