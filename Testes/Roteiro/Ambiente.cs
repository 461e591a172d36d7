using System;
using System.Collections.Generic;
using System.IO;
using System.Landix;
using System.Reflection;
using System.Windows.Forms;
using Modelo;
using Persistencia;
using Visao;
using Xunit;

namespace Testes.Roteiro
{
    /// <summary>
    /// An application folder of its own (PathAplicacao) with a SQLite ldxbd.cfg; undoes the
    /// static settings afterwards.
    /// </summary>
    public abstract class Ambiente : IDisposable
    {
        protected readonly string _pasta = Path.Combine(Path.GetTempPath(), "roteiro_" + Guid.NewGuid().ToString("N")) + "/";
        private readonly string _pathAplicacao = MD_GlobalVars.PathAplicacao;

        static Ambiente()
        {
            // In full runs the first connection to the display failed now and then (a collection
            // during it, it seems); it is made here, right after one, the way Main starts.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            Application.EnableVisualStyles();
        }

        protected Ambiente()
        {
            Directory.CreateDirectory(_pasta);
            MD_GlobalVars.PathAplicacao = _pasta + "\\";
            EscreveCfg("SQLITE", _pasta + "banco.db");
        }

        public void Dispose()
        {
            if (Conexao.Connection != null) Conexao.Connection.Close();
            Conexao.Connection = null;
            Conexao._banco = null;
            Conexao.SQLiteStringConnection.DataSource = "";
            Conexao.FirebirdStringConnection.Database = Conexao.FirebirdStringConnection.User = "";
            Conexao.FirebirdStringConnection.Password = Conexao.FirebirdStringConnection.Server = "";
            Conexao.FirebirdStringConnection.Charset = "";
            Conexao.FirebirdStringConnection.Dialect = null;
            MD_GlobalVars.PathAplicacao = _pathAplicacao;
            Directory.Delete(_pasta, true);
        }

        protected void EscreveCfg(string banco, string database)
        {
            File.WriteAllText(_pasta + "ldxbd.cfg", "[Banco]\nBANCO=" + banco + "\n[Config]\nServer=\nDatabase=" + database + "\nUsuario=\nSenha=\nDialeto=\n");
        }

        /// <summary>
        /// The README's example script, with its text changed by troca (old, new pairs).
        /// </summary>
        protected void CopiaExemplo(string nome, params string[] troca)
        {
            string texto = File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "exemplo", "atualizacao.sql"));
            for (int i = 0; i < troca.Length; i += 2)
                texto = texto.Replace(troca[i], troca[i + 1]);
            File.WriteAllText(_pasta + nome, texto);
        }

        protected static object ChamaProgram(string metodo)
        {
            return typeof(FO_Principal).Assembly.GetType("Visao.Program").GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Static).Invoke(null, null);
        }

        /// <summary>
        /// Main's steps before the form: connection, version table, version, folders.
        /// </summary>
        protected void Inicia()
        {
            string msg = "";
            Assert.True((bool)ChamaProgram("ConectarBancoDados"));
            Assert.True(MD_GlobalVars.VerificaBancoDeDados(ref msg));
            MD_GlobalVars.CarregaVersaoBancoDados();
            Assert.True(MD_GlobalVars.CriaDiretoriosFixos());
        }

        protected static int VersaoGravada()
        {
            Ldx_DbDataReader leitor = Conexao.Connection.SelectReader("SELECT VERSAO FROM DRATERIO_VERSAO");
            int versao = leitor.FieldByName("VERSAO").AsInteger;
            leitor.Dispose();
            return versao;
        }

        protected string Log()
        {
            return File.ReadAllText(_pasta + "Log/LogExecucao.txt");
        }
    }

    /// <summary>
    /// Answers the windows that open while a test runs: each new window, in order, gets the next
    /// action (from a timer on the test's thread, which the dialogs' message loops run).
    /// </summary>
    public sealed class Respostas : IDisposable
    {
        private readonly Timer _timer = new Timer { Interval = 100 };
        private readonly Queue<Action<Form>> _acoes;
        private Form _ultima;
        public readonly List<string> Titulos = new List<string>();

        public Respostas(params Action<Form>[] acoes)
        {
            _acoes = new Queue<Action<Form>>(acoes);
            _timer.Tick += delegate
            {
                List<Form> abertas = new List<Form>();
                foreach (Form f in Application.OpenForms) if (f.Visible) abertas.Add(f);
                Form janela = abertas.Count > 0 ? abertas[abertas.Count - 1] : null;
                if (janela == null || janela == _ultima || _acoes.Count == 0) return;
                _ultima = janela;
                Titulos.Add(janela.Text);
                _acoes.Dequeue()(janela);
            };
            _timer.Start();
        }

        public static Action<Form> Clica(string botao)
        {
            return f => Botao(f, botao).PerformClick();
        }

        public static Button Botao(Control controle, string texto)
        {
            foreach (Control c in controle.Controls)
            {
                if (c is Button && c.Text.Replace("&", "") == texto) return (Button)c;
                Button b = Botao(c, texto);
                if (b != null) return b;
            }
            return null;
        }

        public void Dispose()
        {
            _timer.Dispose();
        }
    }
}
