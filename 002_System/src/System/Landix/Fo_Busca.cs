/*
 * Implements a borderless floating search box over a ppReport: it checks the text of every label
 * in every band of every page against the typed term, marks the matching labels as selected, and
 * moves the report's current page through the pages that matched. InicializaForm must run first,
 * because every other method reads _report. btn_busca_Click builds the list of matching page
 * indexes and shows the first. btn_next_Click steps through that list and offers to wrap at the
 * end. Closing clears the selections and repaints. The mouse handlers let the user drag the form,
 * which has no title bar.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace System.Landix
{
	internal class Fo_Busca : Form
	{
		internal ppReport _report;
		/// <summary>
		/// True only between MouseDown and MouseUp, and MouseMove moves the form only while it is
		/// set.
		/// </summary>
		internal bool _modarrasto;
		/// <summary>
		/// Point inside the form where the drag started, in form coordinates.
		/// </summary>
		private int X;
		private int Y;
		/// <summary>
		/// Form's current screen position, refreshed after each move so the next offset applies
		/// from the new place.
		/// </summary>
		private int XINI;
		private int YINI;
    /// <summary>
    /// Index into _arrpage of the next page MoveFind shows; each new search resets it to 0.
    /// </summary>
    private int _position;
    /// <summary>
    /// Page indexes with at least one match, in report order and boxed as int; null until the first
    /// search.
    /// </summary>
    private ArrayList _arrpage;
		
		#region Windows Form

		private System.ComponentModel.IContainer components;
		private MainMenu mainMenu1;
    private Label label1;
    private System.Windows.Forms.TextBox txt_busca;
    private ImageButton btn_next;
		private ImageButton btn_close;
    private CheckBox ckb_exata;
    private CheckBox ckb_casesensitivo;
    private ImageButton btn_busca;


		public Fo_Busca()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}
		#endregion


		#region Funções Gerais

		private void btn_close_Click(object sender, EventArgs e)
		{
      // Deselects labels before closing so no highlight stays on the report, and Invalidate
      // repaints it without them.
      RealeaseSelect();
      _report.Invalidate();
      this.Close();
		}

		//Inicializa os componentes do formulário
		internal void InicializaForm(ppReport report)
		{
      _report = report;
      txt_busca.Text = "";
			// Centres the form over the report, e.g. report Left 0 and Width 240 with form Width
			// 130 gives Left 55.
			this.Left = _report.Left + ((_report.Width - this.Width) / 2);
			this.Top = _report.Top + ((_report.Height - this.Height) / 2);
			// Variáveis auxiliares
      XINI = this.Left;
			YINI = this.Top;
		}


		#endregion

		#region Tratamento do Formulario
		/// <summary>
		/// Tratamentos para movimentar o formulario na tela
		/// </summary>
		private void Fo_Busca_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			X = e.X;
			Y = e.Y;
			_modarrasto = true;
		}

		private void Fo_Busca_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			if (_modarrasto) 
			{
				// e.X is relative to the form, so e.X - X is how far the mouse moved since the
				// grab, e.g. grabbed at X=10 and now at 15 shifts the form right by 5.
				this.Left = XINI + (-X) + e.X;
				this.Top = YINI + (-Y) + e.Y;
				XINI = this.Left;
				YINI = this.Top;
			}
		}

		private void Fo_Busca_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Applies the last offset on release even if no MouseMove came after it.
			this.Left = XINI + (-X) + e.X;
			this.Top = YINI + (-Y) + e.Y;
			_modarrasto = false;
			XINI = this.Left;
			YINI = this.Top;
		}

		/// <summary>
		/// Desenha bordero do formulario
		/// </summary>
		private void Fo_Busca_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
			Pen pen = new Pen(SystemColors.ActiveCaption, 2);
			// Insets the rectangle so the 2-pixel pen stays inside the form's bounds.
			Rectangle rect = new Rectangle(1, 1, this.Bounds.Width - 3, this.Bounds.Height - 3);
			e.Graphics.DrawRectangle(pen, rect);
			pen.Dispose();
		}

		#endregion

    /// <summary>
    /// Exactly one of the four branches runs per page, picked by the two checkboxes: whole-text
    /// equality or substring, with or without lowercasing both sides. Every label on every page
    /// gets Select set, which clears matches left by an earlier search. Seltext always gets the
    /// typed term as entered, not the casing found in the label.
    /// </summary>
    private ArrayList PaginasFind()
    {
      ArrayList _paginas = new ArrayList();
      int _ipagina = 0;
      bool _encontrou = false;
      foreach(TPage _page in _report.Pages.Items)
      {
        _encontrou = false;
        if ((ckb_exata.Checked) && (ckb_casesensitivo.Checked))
        {
          foreach (Band _band in _page.Items)
            foreach (ppLabelBaseRunTime label in _band.BandBase.Componentes)
              if (label.Text.Equals(txt_busca.Text))
              {
                _encontrou = true;
                label.Seltext = txt_busca.Text;
                label.Select = true;
              }
              else
                label.Select = false;
        }
        if ((ckb_exata.Checked) && (!ckb_casesensitivo.Checked))
        {
          foreach (Band _band in _page.Items)
            foreach (ppLabelBaseRunTime label in _band.BandBase.Componentes)
              if (label.Text.ToLower().Equals(txt_busca.Text.ToLower()))
              {
                _encontrou = true;
                label.Seltext = txt_busca.Text;
                label.Select = true;
              }
              else
                label.Select = false;
        }
        if ((!ckb_exata.Checked) && (ckb_casesensitivo.Checked))
        {
          foreach (Band _band in _page.Items)
            foreach (ppLabelBaseRunTime label in _band.BandBase.Componentes)
              if (label.Text.IndexOf(txt_busca.Text) >= 0)
              {
                _encontrou = true;
                label.Seltext = txt_busca.Text;
                label.Select = true;
              }
              else
                label.Select = false;
        }
        if ((!ckb_exata.Checked) && (!ckb_casesensitivo.Checked))
        {
          foreach (Band _band in _page.Items)
            foreach (ppLabelBaseRunTime label in _band.BandBase.Componentes)
              if (label.Text.ToLower().IndexOf(txt_busca.Text.ToLower()) >= 0)
              {
                _encontrou = true;
                label.Seltext = txt_busca.Text;
                label.Select = true;
              }
              else
                label.Select = false;
        }
        // A page is added once however many labels on it match; _ipagina counts its position in
        // Pages.Items from 0.
        if (_encontrou)
          _paginas.Add(_ipagina);
        _ipagina++;
      }
      return _paginas;
    }

    private void MoveFind()
    {
      if (_arrpage == null) 
        return;
      if (_arrpage.Count <= 0)
        return;
      // Past the end, answering No leaves _position unchanged, so the next click asks again.
      if (_position >= _arrpage.Count)
      {
        if (MessageBox.Show("Fim da busca.\nDeseja voltar ao inicio?", "Alerta", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) != DialogResult.Yes)
          return;
        _position = 0;
      }
      // Shows the stored page, then advances _position to the next match.
      _report.Pages.Position = (int)_arrpage[_position];
      _report.Invalidate();
      _position++;
    }

    private void btn_busca_Click(object sender, EventArgs e)
    {
      // A blank or whitespace-only term is ignored and the previous results stay.
      if (txt_busca.Text.Trim().Length <= 0)
        return;
      _position = 0;
      if (_arrpage != null)
        _arrpage.Clear();
      _arrpage = PaginasFind();
      if (_arrpage.Count <= 0)
      {
        MessageBox.Show("Texto não encontrado!", "Alerta", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
        return;
      }
      // Shows the first matching page, leaving _position at 1 for btn_next.
      MoveFind();
    }

    private void btn_next_Click(object sender, EventArgs e)
    {
      MoveFind();
    }

    /// <summary>
    /// Visits only matched pages; PaginasFind already set Select false on labels of the other
    /// pages.
    /// </summary>
    private void RealeaseSelect()
    {
      if (_arrpage == null)
        return;
      if (_arrpage.Count <= 0)
        return;
      foreach (int _pos in _arrpage)
        foreach (Band _band in _report.Pages.Items[_pos].Items)
          foreach (ppLabelBaseRunTime label in _band.BandBase.Componentes)
            label.Select = false;
    }
		
    #region Windows Form Designer generated code
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
      this.label1 = new System.Windows.Forms.Label();
      this.txt_busca = new System.Windows.Forms.TextBox();
      this.ckb_exata = new System.Windows.Forms.CheckBox();
      this.ckb_casesensitivo = new System.Windows.Forms.CheckBox();
      this.btn_busca = new System.Landix.ImageButton();
      this.btn_close = new System.Landix.ImageButton();
      this.btn_next = new System.Landix.ImageButton();
      this.SuspendLayout();
      // 
      // label1
      // 
      this.label1.BackColor = System.Drawing.SystemColors.ActiveCaption;
      this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
      this.label1.ForeColor = System.Drawing.SystemColors.ActiveCaptionText;
      this.label1.Location = new System.Drawing.Point(0, 0);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(106, 15);
      this.label1.Text = "Buscar";
      this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // txt_busca
      // 
      this.txt_busca.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.txt_busca.Location = new System.Drawing.Point(5, 17);
      this.txt_busca.Name = "txt_busca";
      this.txt_busca.Size = new System.Drawing.Size(118, 19);
      this.txt_busca.TabIndex = 4;
      this.txt_busca.Text = "textBox1";
      // 
      // ckb_exata
      // 
      this.ckb_exata.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.ckb_exata.Location = new System.Drawing.Point(3, 39);
      this.ckb_exata.Name = "ckb_exata";
      this.ckb_exata.Size = new System.Drawing.Size(98, 15);
      this.ckb_exata.TabIndex = 12;
      this.ckb_exata.Text = "Exata";
      // 
      // ckb_casesensitivo
      // 
      this.ckb_casesensitivo.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Regular);
      this.ckb_casesensitivo.Location = new System.Drawing.Point(3, 56);
      this.ckb_casesensitivo.Name = "ckb_casesensitivo";
      this.ckb_casesensitivo.Size = new System.Drawing.Size(124, 15);
      this.ckb_casesensitivo.TabIndex = 13;
      this.ckb_casesensitivo.Text = "Difer. Maisc./Minusc. ";
      // 
      // btn_busca
      // 
      this.btn_busca.BackColor = System.Drawing.Color.LightBlue;
      this.btn_busca.BorderColor = System.Drawing.Color.Black;
      this.btn_busca.BorderWidth = 0F;
      this.btn_busca.FillDirection = System.Landix.Ldx_GradientFill.FillDirection.LeftToRight;
      this.btn_busca.FillEndColor = System.Drawing.Color.DodgerBlue;
      this.btn_busca.FillStartColor = System.Drawing.Color.SeaShell;
      this.btn_busca.FocusColor = System.Drawing.SystemColors.Highlight;
      this.btn_busca.FocusEnabled = false;
      this.btn_busca.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.btn_busca.ImageAlign = System.Landix.ImageButton.Align.Center;
      this.btn_busca.Location = new System.Drawing.Point(15, 74);
      this.btn_busca.Name = "btn_busca";
      this.btn_busca.SelBackColor = System.Drawing.Color.SteelBlue;
      this.btn_busca.Size = new System.Drawing.Size(49, 20);
      this.btn_busca.TabIndex = 14;
      this.btn_busca.Text = "Busca";
      this.btn_busca.TextAlign = System.Landix.ImageButton.Align.Center;
      this.btn_busca.Unificar = false;
      this.btn_busca.WordRap = false;
      this.btn_busca.Click += new System.EventHandler(this.btn_busca_Click);
      // 
      // btn_close
      // 
      this.btn_close.BackColor = System.Drawing.Color.White;
      this.btn_close.BorderColor = System.Drawing.Color.Black;
      this.btn_close.BorderWidth = 1F;
      this.btn_close.FillDirection = System.Landix.Ldx_GradientFill.FillDirection.LeftToRight;
      this.btn_close.FillEndColor = System.Drawing.Color.DodgerBlue;
      this.btn_close.FillStartColor = System.Drawing.Color.SeaShell;
      this.btn_close.FocusColor = System.Drawing.SystemColors.Highlight;
      this.btn_close.FocusEnabled = false;
      this.btn_close.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.btn_close.ImageAlign = System.Landix.ImageButton.Align.Center;
      this.btn_close.Location = new System.Drawing.Point(106, 0);
      this.btn_close.Name = "btn_close";
      this.btn_close.SelBackColor = System.Drawing.SystemColors.ActiveCaption;
      this.btn_close.Size = new System.Drawing.Size(24, 15);
      this.btn_close.TabIndex = 8;
      this.btn_close.Text = "X";
      this.btn_close.TextAlign = System.Landix.ImageButton.Align.Center;
      this.btn_close.Unificar = false;
      this.btn_close.WordRap = false;
      this.btn_close.Click += new System.EventHandler(this.btn_close_Click);
      // 
      // btn_next
      // 
      this.btn_next.BackColor = System.Drawing.Color.LightBlue;
      this.btn_next.BorderColor = System.Drawing.Color.Black;
      this.btn_next.BorderWidth = 0F;
      this.btn_next.FillDirection = System.Landix.Ldx_GradientFill.FillDirection.LeftToRight;
      this.btn_next.FillEndColor = System.Drawing.Color.DodgerBlue;
      this.btn_next.FillStartColor = System.Drawing.Color.SeaShell;
      this.btn_next.FocusColor = System.Drawing.SystemColors.Highlight;
      this.btn_next.FocusEnabled = false;
      this.btn_next.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
      this.btn_next.ImageAlign = System.Landix.ImageButton.Align.Center;
      this.btn_next.Location = new System.Drawing.Point(72, 74);
      this.btn_next.Name = "btn_next";
      this.btn_next.SelBackColor = System.Drawing.Color.SteelBlue;
      this.btn_next.Size = new System.Drawing.Size(53, 20);
      this.btn_next.TabIndex = 7;
      this.btn_next.Text = "Próximo";
      this.btn_next.TextAlign = System.Landix.ImageButton.Align.Center;
      this.btn_next.Unificar = false;
      this.btn_next.WordRap = false;
      this.btn_next.Click += new System.EventHandler(this.btn_next_Click);
      // 
      // Fo_Busca
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
      this.AutoScroll = true;
      this.ClientSize = new System.Drawing.Size(130, 99);
      this.ControlBox = false;
      this.Controls.Add(this.btn_busca);
      this.Controls.Add(this.ckb_casesensitivo);
      this.Controls.Add(this.ckb_exata);
      this.Controls.Add(this.btn_close);
      this.Controls.Add(this.btn_next);
      this.Controls.Add(this.txt_busca);
      this.Controls.Add(this.label1);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.Menu = this.mainMenu1;
      this.MinimizeBox = false;
      this.Name = "Fo_Busca";
      this.Text = "Busca";
      this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Fo_Busca_MouseUp);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.Fo_Busca_Paint);
      this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Fo_Busca_MouseDown);
      this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.Fo_Busca_MouseMove);
      this.ResumeLayout(false);

		}
		#endregion
		#endregion
	}
}
