using System.Windows.Forms;

namespace System.Landix
{
    /// <summary>
    /// Lista as mensagens de entrada/saida e abre as telas de inclusão, edição, exclusão e leitura
    /// </summary>
    internal static class Class_Fo_Mensagem
    {
        private static bool _lockchange = false;
        private static Fo_Mensagem _form;
        internal static Mensagem _mensagem;
        private static Fenvivik_DbDataTable DTMENSAGEM;
        private static Fenvivik_DataGrid _grid;

        internal static Fo_Mensagem Form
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

        /// <summary>
        /// Checks the option of the message's type (quietly) and lists that box.
        /// </summary>
        internal static void InicializaForm(Mensagem mensagem)
        {
            _mensagem = mensagem;
            _lockchange = true;
            Form.rdb_ent_geral.Checked = _mensagem.TipoMensagem == Mensagem.TPMensagem.ENT_GERAL;
            Form.rdb_ent_cliente.Checked = _mensagem.TipoMensagem == Mensagem.TPMensagem.ENT_CLIENTE;
            Form.rdb_sai_geral.Checked = _mensagem.TipoMensagem == Mensagem.TPMensagem.SAID_GERAL;
            Form.rdb_sai_cliente.Checked = _mensagem.TipoMensagem == Mensagem.TPMensagem.SAID_CLIENTE;
            _lockchange = false;
            CarregaMensagens(_mensagem.TipoMensagem);
        }

        internal static void CarregaMensagens(Mensagem.TPMensagem _tipo)
        {
            if (_lockchange) return;
            DestroyCloseForm();
            _mensagem.TipoMensagem = _tipo;
            DTMENSAGEM = _mensagem.SelectMensagem();
            _grid = new Fenvivik_DataGrid(Form.dtg_mensagem, DTMENSAGEM);
            _grid.FullRowSelect = true;
            if (Saida())
            {
                _grid.AddCollumn("Para", "PARA", 30);
                _grid.AddCollumn("Função", "FUNCAO", 25);
            }
            else
            {
                _grid.AddCollumn("De", "DE", 30);
                _grid.AddCollumn("Lida", "LIDA", 15);
            }
            _grid.AddCollumn("Sobre", "SOBRE", 30);
            _grid.AddCollumn("Data", "DATA", 25, "", Fenvivik_System.DateTimeFormat);
            _grid.LinkDataSet();
        }

        private static bool Saida()
        {
            return _mensagem.TipoMensagem == Mensagem.TPMensagem.SAID_GERAL || _mensagem.TipoMensagem == Mensagem.TPMensagem.SAID_CLIENTE;
        }

        /// <summary>
        /// A new message is about the selected client, when there is one; the client's seller is
        /// the sender.
        /// </summary>
        internal static void PreparaInclusao()
        {
            _mensagem.TPCmd = Mensagem.TPCommand.CRIAR;
            _mensagem.CodigoMensagem = 0;
            _mensagem.CodigoCliente = _mensagem.CodigoClienteSelecionado;
            _mensagem.DescricaoCliente = _mensagem.DescricaoClienteSelecionado;
            _mensagem.MensagemSobreCliente = _mensagem.ExisteClienteMensagem();
            _mensagem.CodigoRemetente = _mensagem.RepresentanteDoCliente();
            _mensagem.CodigoDestinatario = "0";
            _mensagem.IdentificadorFuncao = "";
            _mensagem.CodigoFuncao = 0;
            _mensagem.DescricaoMensagem = "";
            ShowMensagemExec();
        }

        internal static void PreparaEdicao()
        {
            if (!CarregaMensagemSaida()) return;
            _mensagem.TPCmd = Mensagem.TPCommand.EDITAR;
            ShowMensagemExec();
        }

        /// <summary>
        /// Only outbox messages are deleted; Mensagem.Excluir never touches the inbox.
        /// </summary>
        internal static void PreparaExclusao()
        {
            if (!Saida() || !CarregaMensagemSaida()) return;
            _mensagem.TPCmd = Mensagem.TPCommand.EXCLUIR;
            ShowMensagemExec();
        }

        /// <summary>
        /// Opening an inbox message marks it read; the list is reloaded to show it.
        /// </summary>
        internal static void PreparaVisualizacao()
        {
            if (!_grid.Selected) return;
            _mensagem.CodigoMensagem = _grid.FieldByName("CDMSG").AsInteger;
            if (Class_Fo_MensagemVis.Form == null) { Class_Fo_MensagemVis.Form = new Fo_MensagemVis(); }
            Class_Fo_MensagemVis.InicalizaForm(_grid);
            _mensagem.AtualizaMensagemNLida();
            Class_Fo_MensagemVis.Form.ShowDialog();
            CarregaMensagens(_mensagem.TipoMensagem);
        }

        /// <summary>
        /// Copies the selected outbox row into the message; false when no row is selected.
        /// </summary>
        private static bool CarregaMensagemSaida()
        {
            if (!_grid.Selected) return false;
            _mensagem.CodigoMensagem = _grid.FieldByName("CDMSG").AsInteger;
            _mensagem.CodigoCliente = _grid.FieldByName("CDCL").AsString;
            _mensagem.DescricaoCliente = _mensagem.RazaoDoCliente();
            _mensagem.MensagemSobreCliente = _grid.FieldByName("IDSCL").AsString == "1";
            _mensagem.CodigoRemetente = _mensagem.RepresentanteDoCliente();
            _mensagem.CodigoDestinatario = _grid.FieldByName("CDTO").AsString;
            _mensagem.IdentificadorFuncao = _grid.FieldByName("IDFNC").AsString;
            _mensagem.CodigoFuncao = _grid.FieldByName("CDFNC").AsInteger;
            _mensagem.DescricaoMensagem = _grid.FieldByName("DSMSG").AsString;
            return true;
        }

        private static void ShowMensagemExec()
        {
            if (Class_Fo_MensagemExec.Form == null) { Class_Fo_MensagemExec.Form = new Fo_MensagemExec(); }
            Class_Fo_MensagemExec.InicializaForm(_mensagem);
            Class_Fo_MensagemExec.Form.ShowDialog();
        }

        internal static void DestroyCloseForm()
        {
            if (_grid != null)
                _grid.Dispose();
            if (DTMENSAGEM != null)
                DTMENSAGEM.Dispose();
            _grid = null;
            DTMENSAGEM = null;
        }
    }
}
