/*
 * Runs a database update script from the application folder and shows its progress. The
 * constructor picks the .sql file. The execute button calls ExecutaScript, which loads the
 * script's distributions and has each one run its commands, with AtualizaValoresTela as the
 * progress callback. After each distribution, AtualizaVersaoBanco decides whether to record the
 * new database version or stop the run. TransfereArq moves the script into the history folder only
 * when ExecutaScript returns true, so a stopped run leaves the script in place to be run again.
 */
using System;
using System.Windows.Forms;
using System.IO;
using Modelo;
using System.Collections.Generic;
using System.Landix;
using Persistencia;

namespace Visao
{
    public class FO_Principal : Form
    {
        /// <summary>
        /// Full path of the script this form runs; after a finished run it is moved into PathHist.
        /// </summary>
        string _arqScript;
        /// <summary>
        /// Total commands to run across all distributions, and the running count of those reported
        /// done. Both are decimal so their ratio keeps its fraction when turned into a percentage.
        /// </summary>
        decimal _qtdExecutar,_qtdExecutados;
        private bool idfCriptografado;


        #region Variaveis de uso geral...

        private System.ComponentModel.IContainer components;
        protected System.Windows.Forms.ToolStrip tls_botoes;
        protected System.Windows.Forms.ToolStripButton tsb_sair;
        private Panel pan_central;

        private System.Windows.Forms.Panel pan_progresso;
        private System.Windows.Forms.Label lbl_progressoTotal;
        private System.Windows.Forms.Label lbl_info2;
        private System.Windows.Forms.Label lbl_info1;
        private System.Windows.Forms.ProgressBar pgb_progTotal;
        public ToolStripButton tsb_executar;
        #endregion
        #region Implementação dos Métodos da Classe FO_Principal

        public FO_Principal()
        {
            InitializeComponent();
            // Main opens this form only after pruning the folder to at most one .sql file, so the
            // first entry found here is taken as the script to run.
            var arqScrs = Directory.GetFiles(MD_GlobalVars.PathAplicacao, "*.sql", SearchOption.TopDirectoryOnly);
            _arqScript = arqScrs[0];
            
            // The designer leaves the bar at 50 and sample text in the labels; these are cleared
            // until a run starts.
            pgb_progTotal.Value = 0;
            lbl_info2.Text = "";
            lbl_progressoTotal.Text = "";
        }

        #region Botoes do Formulario
        private void tsb_executar_Click(object sender, EventArgs e)
        {
            // The script is moved when the run finished or had nothing to do. If the user stopped
            // at a failed distribution, it stays for a rerun.
            if (ExecutaScript())
            {
                TransfereArq();
            }
        }

        private void tsb_sair_Click(object sender, EventArgs e)
        {
            bool Confirma = Ldx_MBox.Confirma("Deseja realmente sair?");
            if (Confirma)
            {
                Close();
            }
        }
        #endregion       

        /// <summary>
        /// Returns the index of the first space, '(', tab, line feed or carriage return in linha,
        /// or 1000 when none is found. IndexOf's -1 for an absent character and a match at index 0
        /// are both skipped by the &gt; 0 test. Example: "CREATE TABLE(x" has a space at 6 and '('
        /// at 12, so 6 is returned.
        /// </summary>
        private int EncontraDelimitador(string linha)
        {
            int posicao = 1000;
            int espaco = linha.IndexOf(" ");
            int parentese = linha.IndexOf("(");
            int tabulacao = linha.IndexOf("\t");
            int quebraLinha = linha.IndexOf("\n");
            int retornoCarro = linha.IndexOf("\r");
            int[] delimitadores = { espaco, parentese, tabulacao, quebraLinha, retornoCarro };

            for (int i = 0; i < 5; i++)
            {
                if (delimitadores[i] < posicao && delimitadores[i] > 0)
                    posicao = delimitadores[i];
            }
            return posicao;
        }
                
        /// <summary>
        /// Decides, after one distribution has run, whether the database version moves to it. If
        /// every command counted, the version is updated directly. If some failed and the
        /// distribution was meant to run under the condition below, the user chooses whether to
        /// accept it anyway. Returns false only when the user declines, which stops ExecutaScript.
        /// Any other case returns true, and a failed distribution that skips the question leaves
        /// the version untouched.
        /// </summary>
        bool AtualizaVersaoBanco(int totalComandosExecutados, MD_Distribuicao distribuicao,ref string erros)
        {
            bool retorno = true;
            if (totalComandosExecutados == distribuicao.TotalComandos)
            {
                // Remembered so that a later declined distribution can roll the version back to
                // this point.
                MD_GlobalVars.UltimaDistribuicaoScriptsOk = distribuicao.NumeroDistribuicao;
                MD_GlobalVars.CriaLogTxt("Todos os scripts da distribuição "+distribuicao.NumeroDistribuicao+" foram executados com sucesso.");
                MD_GlobalVars.AtualizaVersaoBancoDados(distribuicao.NumeroDistribuicao);
                MD_GlobalVars.CriaLogTxt("Versão do banco de dados atualizada para "+distribuicao.NumeroDistribuicao);
            }
            else
            {
                if (distribuicao.DeveExecutarComandos)
                {
                    if (MD_GlobalVars.EhInstalacao || !distribuicao.Marco) //Se está na instalação, sobran todos, senão somente se não for marco...
                    {
                        MD_GlobalVars.CriaLogTxt("Pelo menos um dos scripts da distribuição falhou. Questiona o usuário se deseja ou não considerar a distribuição executada e passar para a próxima");
                        var resposta =
                            FO_MensagemErroExecucao.ShowDialog(
                                "Não foi possível executar algum(ns) scripts da distribuição " + distribuicao.NumeroDistribuicao +
                                ".\nDeseja que o sistema considere todos os comandos dessa distribuição executados?"+
                                "\n\n(antes de continuar, é necessário analisar o log de erros de execução dos scripts e resolver todos os possíveis problemas)",erros);               
                        if (resposta == DialogResult.Yes)
                        {
                            MD_GlobalVars.CriaLogTxt("O usuário confirmou que deseja considerar os scripts executados.");
                            MD_GlobalVars.AtualizaVersaoBancoDados(distribuicao.NumeroDistribuicao);
                            MD_GlobalVars.CriaLogTxt("Versão do banco de dados atualizada para " + distribuicao.NumeroDistribuicao);
                        }
                        else
                        {
                            // Resets the version to the last distribution whose commands all
                            // counted, so the next run starts again from there.
                            MD_GlobalVars.AtualizaVersaoBancoDados(MD_GlobalVars.UltimaDistribuicaoScriptsOk);
                            MD_GlobalVars.CriaLogTxt("O usuário cancelou a atualização dos scripts dessa distribuição.");
                            Ldx_MBox.Alerta("Será necessário executar novamente todos os comandos da distribuição "+distribuicao.NumeroDistribuicao+".\nA Execução será interrompida.");          
                            // Re-enables the button that ExecutaScript disabled, so the script can
                            // be run again once the errors are resolved.
                            tsb_executar.Enabled = true;
                            retorno = false;
                            MD_GlobalVars.CriaLogTxt("A execução dos scripts foi finalizada.");
                        }                        
                    }
                }
            }
            return retorno;
        }
        /// <summary>
        /// retoma verdadeiro se: a execução do script foi finalizada e o arquivo pode ser movido.
        /// retorna false: caso contrário.
        /// </summary>
        private bool ExecutaScript()
        {
            // Disabled during the run so that clicks handled by Application.DoEvents during
            // progress updates cannot start a second run; outside the declined-distribution path
            // it stays disabled.
            tsb_executar.Enabled = false;
            MD_GlobalVars.CriaLogTxt("Iniciada a execução do script "+_arqScript);
            lbl_info2.Text = "Aguarde ...";
            pgb_progTotal.Value = 0;
            string msg = "";
            List<MD_Distribuicao> distribuicoes = MD_Distribuicao.CarregaDistribuicoes(_arqScript,ref msg);
            // With no distributions loaded, msg carries the reason. True is returned, so the
            // script is still moved to history.
            if (distribuicoes.Count == 0)
            {
                Ldx_MBox.Alerta(msg);
                return true;
            }
            
            _qtdExecutados = 0;
            _qtdExecutar = MD_Distribuicao.QuantidadeComandosExecutar(distribuicoes);
            // Nothing is left to run because the database version is past every distribution in
            // the script. The script is treated as done and moved.
            if (_qtdExecutar == 0)
            {
                MD_GlobalVars.CriaLogTxt("A versão do banco de dados \""+MD_GlobalVars.VersaoBancoDados+" é maior que todas as versões contidas no script de banco de dados. Não há nenhum comando para ser executado, e o script será apagado.");
                Ldx_MBox.Alerta("A versão do banco de dados \"" + MD_GlobalVars.VersaoBancoDados + "\" é maior que todas as versões contidas no script de banco de dados.\nNão há nenhum comando para ser executado, e o script será apagado.");
                return true;
            }

            string erros = "";
            foreach (
                MD_Distribuicao
                    distribuicao in distribuicoes)
            {
                // Cleared for each distribution so the dialog in AtualizaVersaoBanco shows only
                // the current distribution's errors.
                erros = "";
                // ExecutaComandos reports progress through AtualizaValoresTela and returns a
                // command count, which AtualizaVersaoBanco compares with TotalComandos.
                int totalComandosExecutados =
                    distribuicao.ExecutaComandos(AtualizaValoresTela,ref erros);
                if (!AtualizaVersaoBanco(totalComandosExecutados, distribuicao,ref erros))
                {
                    // Stops at the first declined distribution; the ones after it are not run.
                    AtualizaAndamentoExecucao("Finalizada a execução do script", 100);                    
                    return false;
                }
            }
            AtualizaAndamentoExecucao("Finalizada a execução", 100);
            MD_GlobalVars.CriaLogTxt("Finalizada a execução de scripts");
            Ldx_MBox.Informa("Finalizada a execução de scripts");
            return true;
        }
        private void TransfereArq()
        {
            // Keeps only the file name after the last backslash. The name is appended directly to
            // PathHist, so that path must end with a separator for the file to land inside it.
            string arqRemove = _arqScript.Substring(_arqScript.LastIndexOf("\\") + 1);
            // Any earlier copy with the same name is removed first, because File.Move fails when
            // the target already exists.
            File.Delete(MD_GlobalVars.PathHist + arqRemove);
            File.Move(_arqScript, MD_GlobalVars.PathHist + arqRemove);
        }

        /// <summary>
        /// Progress callback that adds the commands just reported and shows the total as a
        /// percentage of _qtdExecutar. Example: 30 of 120 done gives 30/120*100 = 25.
        /// </summary>
        public void AtualizaValoresTela(string texto,int quantidadeExecutados)
        {
            _qtdExecutados += quantidadeExecutados;
            AtualizaAndamentoExecucao(texto, (_qtdExecutados/_qtdExecutar)*100);
        }
        
        /// <summary>
        /// metodo que atualiza os valores dos labels e barras de progresso
        /// </summary>
        private void AtualizaAndamentoExecucao(string textoInfo, decimal valor)
        {
            // Caps the value for the bar, whose range runs to 100. Truncate then drops the
            // fraction, so 33.9 shows as 33.
            if (valor > 100)
                valor = 100;
            
            lbl_progressoTotal.Text = textoInfo;
            pgb_progTotal.Value = (int)decimal.Truncate(valor);
            
            // The script runs on the UI thread, so the form is repainted and the message queue
            // pumped here. Otherwise nothing on screen would change until the run ends.
            pgb_progTotal.Refresh();
            pan_progresso.Refresh();
            Refresh();
            Application.DoEvents();
        }

        #endregion

        #region Código gerado pelo designer

        /// <summary>
        /// Disposes the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a fixed 565x190 window with no control box, a button toolbar docked at
        /// the bottom, and a top panel holding two title labels over the progress panel.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FO_Principal));
            this.tls_botoes = new System.Windows.Forms.ToolStrip();
            this.tsb_sair = new System.Windows.Forms.ToolStripButton();
            this.tsb_executar = new System.Windows.Forms.ToolStripButton();
            this.pan_central = new System.Windows.Forms.Panel();
            this.pan_progresso = new System.Windows.Forms.Panel();
            this.pgb_progTotal = new System.Windows.Forms.ProgressBar();
            this.lbl_progressoTotal = new System.Windows.Forms.Label();
            this.lbl_info2 = new System.Windows.Forms.Label();
            this.lbl_info1 = new System.Windows.Forms.Label();
            this.tls_botoes.SuspendLayout();
            this.pan_central.SuspendLayout();
            this.pan_progresso.SuspendLayout();
            this.SuspendLayout();
            // 
            // tls_botoes
            // 
            this.tls_botoes.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(246)))), ((int)(((byte)(249)))));
            this.tls_botoes.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.tls_botoes.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tls_botoes.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tls_botoes.ImageScalingSize = new System.Drawing.Size(80, 29);
            this.tls_botoes.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsb_sair,
            this.tsb_executar});
            this.tls_botoes.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
            this.tls_botoes.Location = new System.Drawing.Point(0, 136);
            this.tls_botoes.Name = "tls_botoes";
            this.tls_botoes.Padding = new System.Windows.Forms.Padding(3, 0, 13, 1);
            this.tls_botoes.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tls_botoes.ShowItemToolTips = false;
            this.tls_botoes.Size = new System.Drawing.Size(559, 30);
            this.tls_botoes.TabIndex = 63;
            this.tls_botoes.Text = "toolStrip3";
            // 
            // tsb_sair
            // 
            this.tsb_sair.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsb_sair.AutoSize = false;
            this.tsb_sair.BackColor = System.Drawing.Color.Transparent;
            this.tsb_sair.BackgroundImage = global::draterio.Properties.Resources.gif_bot_22x86;
            this.tsb_sair.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsb_sair.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsb_sair.ForeColor = System.Drawing.Color.White;
            this.tsb_sair.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_sair.Name = "tsb_sair";
            this.tsb_sair.Size = new System.Drawing.Size(90, 26);
            this.tsb_sair.Text = "Sair";
            this.tsb_sair.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsb_sair.Click += new System.EventHandler(this.tsb_sair_Click);
            // 
            // tsb_executar
            // 
            this.tsb_executar.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsb_executar.AutoSize = false;
            this.tsb_executar.BackColor = System.Drawing.Color.Transparent;
            this.tsb_executar.BackgroundImage = global::draterio.Properties.Resources.gif_bot_22x86;
            this.tsb_executar.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.tsb_executar.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tsb_executar.ForeColor = System.Drawing.Color.White;
            this.tsb_executar.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsb_executar.Name = "tsb_executar";
            this.tsb_executar.Size = new System.Drawing.Size(90, 26);
            this.tsb_executar.Text = "Executar";
            this.tsb_executar.TextImageRelation = System.Windows.Forms.TextImageRelation.Overlay;
            this.tsb_executar.Click += new System.EventHandler(this.tsb_executar_Click);
            // 
            // pan_central
            // 
            this.pan_central.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(246)))), ((int)(((byte)(249)))));
            this.pan_central.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.pan_central.Controls.Add(this.pan_progresso);
            this.pan_central.Controls.Add(this.lbl_info2);
            this.pan_central.Controls.Add(this.lbl_info1);
            this.pan_central.Dock = System.Windows.Forms.DockStyle.Top;
            this.pan_central.Location = new System.Drawing.Point(0, 0);
            this.pan_central.Name = "pan_central";
            this.pan_central.Size = new System.Drawing.Size(559, 125);
            this.pan_central.TabIndex = 64;
            // 
            // pan_progresso
            // 
            this.pan_progresso.BackColor = System.Drawing.Color.Transparent;
            this.pan_progresso.Controls.Add(this.pgb_progTotal);
            this.pan_progresso.Controls.Add(this.lbl_progressoTotal);
            this.pan_progresso.Location = new System.Drawing.Point(0, 53);
            this.pan_progresso.Name = "pan_progresso";
            this.pan_progresso.Size = new System.Drawing.Size(559, 70);
            this.pan_progresso.TabIndex = 5;
            // 
            // pgb_progTotal
            // 
            this.pgb_progTotal.Location = new System.Drawing.Point(14, 32);
            this.pgb_progTotal.Name = "pgb_progTotal";
            this.pgb_progTotal.Size = new System.Drawing.Size(531, 27);
            this.pgb_progTotal.TabIndex = 2;
            this.pgb_progTotal.Value = 50;
            // 
            // lbl_progressoTotal
            // 
            this.lbl_progressoTotal.AutoSize = true;
            this.lbl_progressoTotal.Location = new System.Drawing.Point(14, 14);
            this.lbl_progressoTotal.Name = "lbl_progressoTotal";
            this.lbl_progressoTotal.Size = new System.Drawing.Size(89, 14);
            this.lbl_progressoTotal.TabIndex = 7;
            this.lbl_progressoTotal.Text = "Progresso total";
            // 
            // lbl_info2
            // 
            this.lbl_info2.BackColor = System.Drawing.Color.Transparent;
            this.lbl_info2.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_info2.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_info2.Location = new System.Drawing.Point(0, 30);
            this.lbl_info2.Name = "lbl_info2";
            this.lbl_info2.Size = new System.Drawing.Size(559, 23);
            this.lbl_info2.TabIndex = 1;
            this.lbl_info2.Text = "Aguarde ...";
            this.lbl_info2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lbl_info1
            // 
            this.lbl_info1.BackColor = System.Drawing.Color.Transparent;
            this.lbl_info1.Dock = System.Windows.Forms.DockStyle.Top;
            this.lbl_info1.Font = new System.Drawing.Font("Tahoma", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lbl_info1.Location = new System.Drawing.Point(0, 0);
            this.lbl_info1.Name = "lbl_info1";
            this.lbl_info1.Size = new System.Drawing.Size(559, 30);
            this.lbl_info1.TabIndex = 0;
            this.lbl_info1.Text = "Atualização do Banco";
            this.lbl_info1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // FO_Principal
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(246)))), ((int)(((byte)(249)))));
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.ClientSize = new System.Drawing.Size(559, 166);
            this.ControlBox = false;
            this.Controls.Add(this.pan_central);
            this.Controls.Add(this.tls_botoes);
            this.DoubleBuffered = true;
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(565, 190);
            this.MinimumSize = new System.Drawing.Size(565, 190);
            this.Name = "FO_Principal";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Execução de Scripts";
            this.tls_botoes.ResumeLayout(false);
            this.tls_botoes.PerformLayout();
            this.pan_central.ResumeLayout(false);
            this.pan_progresso.ResumeLayout(false);
            this.pan_progresso.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

    }
}
