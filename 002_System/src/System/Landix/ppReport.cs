/*
 * Builds a paged report from band controls placed on it and a data table, then shows one page at a
 * time. ShowReport collects and hides the bands, sorts their components, orders group bands by
 * nesting, and calls CreatePaginasReport. That state machine walks each record and places bands
 * onto TPage objects, opening a page whenever a band's GeraNovaPagina reports it no longer fits.
 * The bands carry flags (BandaCalculada, BandaImpressa, Modificado) that the machine resets after
 * each record. OnPaint draws the current page of Pages.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace System.Landix
{
    /// <summary>
    /// Page cursor over the generated pages. Every move repaints the owning report, and each method
    /// returns false when the move is not possible, leaving Position unchanged.
    /// Tracks the current page of a ppReport. Each successful move repaints the report. A move with
    /// nowhere to go returns false and leaves both the position and the report untouched.
    /// </summary>
    public class TPages
    {
        private TPagesCollection items;
        private int _position;
        private ppReport _report;

        /// <summary>
        /// Setting Position directly skips the bounds checks and repaint that the move methods
        /// perform, and OnPaint indexes Items with this value.
        /// </summary>
        public int Position
        {
            get { return _position; }
            set { _position = value; }
        }

        public TPagesCollection Items
        {
            get { return items; }
            set { items = value; }
        }

        /// <summary>
        /// Starts at position 0 with an empty page collection.
        /// </summary>
        public TPages(ppReport report)
        {
            _report = report;
            items = new TPagesCollection();
        }

        public bool First()
        {
            if (Items.Count <= 0)
                return false;

            _position = 0;

            _report.Invalidate();
            return true;
        }


        public bool Last()
        {
            if (Items.Count <= 0)
                return false;

            _position = Items.Count - 1;
            _report.Invalidate();

            return true;
        }


        /// <summary>
        /// With no pages, Count - 1 is -1, so position 0 already fails the test and Next returns
        /// false.
        /// </summary>
        public bool Next()
        {
            if (_position >= Items.Count - 1)
                return false;

            _position++;
            _report.Invalidate();
            return true;
        }

        public bool Prior()
        {
            if (_position <= 0)
                return false;

            _position--;
            _report.Invalidate();
            return true;
        }
    }


    /// <summary>
    /// Componet used to comunicate an report
    /// </summary>
    [DesignTimeVisible(true)]
    [ToolboxBitmap(typeof(ppReport))]
    public class ppReport : ppBandBase
    {
        #region fields
        /// <summary>
        /// Group bands found by ShowReport. SortAgrupamento reorders them so that each group comes
        /// after the group it is nested in.
        /// </summary>
        private System.Collections.ArrayList _arrgrupo = new System.Collections.ArrayList();
        /// <summary>
        /// OnPaint paints nothing until ShowReport has run and Pages is not null.
        /// </summary>
        private bool _bdraw;
        private TPages _tpages;
        /// <summary>
        /// Backs DataSource and PositionDataSet; CreatePaginasReport moves its cursor over every
        /// record.
        /// </summary>
        internal Fenvivik_DbDataTable ldx_datatable;
        /// <summary>
        /// State read by CreatePaginasReport through the internal properties below. For example,
        /// InicioPagina is true from the moment a page opens until case 3 advances to the next
        /// record.
        /// </summary>
        private bool _iniciopagina;
        private bool _primeirapagina;
        private bool _fimdataset;
        private bool _iniciodataset;

        private ppBandTitulo _pptitulo;
        private ppBandCabecalho _ppcabecalho;
        private ppBandRodape _pprodape;
        private ppBandDetalhe _ppdetalhe;

        #endregion

        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("Report")]
        public TPages Pages
        {
            get { return _tpages; }
        }

        /// <summary>
        /// Returns -1 when no data table is set.
        /// </summary>
        [System.ComponentModel.Browsable(false)]
        [System.ComponentModel.Category("Report")]
        public int PositionDataSet
        {
            get
            {
                int _position = -1;

                if (ldx_datatable != null)
                    _position = ldx_datatable.Position;

                return _position;
            }
        }

        [System.ComponentModel.Category("Report")]
        [System.ComponentModel.Browsable(true)]
        public Fenvivik_DbDataTable DataSource
        {
            get { return ldx_datatable; }
            set { ldx_datatable = value; }
        }

        [System.ComponentModel.Category("Report")]
        [System.ComponentModel.Browsable(false)]
        public override bool Print
        {
            get
            {
                return base.Print;
            }
            set
            {
                base.Print = value;
            }
        }

        public ppReport()
        {
            _bdraw = false;
            _tpages = new TPages(this);
        }

        /// <summary>
        /// Fills the client area with BackColor and draws the page at Pages.Position over it. With
        /// no pages, only the background is painted.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_bdraw)
            {
                Rectangle RectPrinter = new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height);
                using (SolidBrush fundo = new SolidBrush(this.BackColor))
                    e.Graphics.FillRectangle(fundo, RectPrinter);

                if (_tpages.Items.Count > 0)
                    _tpages.Items[_tpages.Position].draw(e.Graphics, RectPrinter);
            }
        }

        /// <summary>
        /// Rebuilds the report from scratch. It resets the band references, collects bands from the
        /// child controls by exact type, hides and sorts each band, orders the groups, and
        /// generates the pages. The result tells whether Pages exists afterwards, not whether any
        /// record was printed.
        /// </summary>
        public bool ShowReport()
        {

            Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            Cursor.Show();

            _arrgrupo.Clear();
            _arrgrupo = new System.Collections.ArrayList();
            _pptitulo = null;
            _ppcabecalho = null;
            _pprodape = null;
            _ppdetalhe = null;

            _bdraw = false;
            // Every child control is cast to ppBandBase for sorting, so a child of any other kind
            // makes the cast throw.
            foreach (Control cControl in this.Controls)
            {
                // GetType equality matches exact types only. A later band of the same type
                // replaces an earlier one, while every group band is added to _arrgrupo.
                if (cControl.GetType() == typeof(ppBandTitulo))
                {
                    _pptitulo = (ppBandTitulo)cControl;
                }
                else if (cControl.GetType() == typeof(ppBandCabecalho))
                {
                    _ppcabecalho = (ppBandCabecalho)cControl;
                }
                else if (cControl.GetType() == typeof(ppBandRodape))
                {
                    _pprodape = (ppBandRodape)cControl;
                }
                else if (cControl.GetType() == typeof(ppBandDetalhe))
                {
                    _ppdetalhe = (ppBandDetalhe)cControl;
                }
                else if (cControl.GetType() == typeof(ppBandGrupo))
                {
                    _arrgrupo.Add(cControl);
                }

                // Band controls stay hidden, so the control shows only what OnPaint draws from the
                // pages.
                cControl.Visible = false;
                SortControlsTop((ppBandBase)cControl);
            }

            // Groups must be in nesting order before pages are built: headers are placed in list
            // order and footers in reverse order.
            SortAgrupamento();

            CreatePaginasReport();

            // A band too tall for the report leaves no pages (Pages is null): nothing to draw.
            _bdraw = _tpages != null;
            this.Invalidate();

            Cursor.Hide();
            Cursor.Current = System.Windows.Forms.Cursors.Default;
            return _bdraw;
        }


        /// <summary>
        /// Copies the band's child controls into Controles. With AlturaDinamica they are then
        /// exchange-sorted by Top, ascending.
        /// </summary>
        private void SortControlsTop(ppBandBase _ppcontrol)
        {
            _ppcontrol.Controles.Clear();

            foreach (Control components in _ppcontrol.Controls)
                _ppcontrol.Controles.Add(components);

            if (_ppcontrol.AlturaDinamica) // ordena os componentes da banda por posicao.
            {
                // For tops 30,10,20, pass i=0 swaps to 10,30,20, and pass i=1 swaps to 10,20,30.
                for (int i = 0; i < _ppcontrol.Controles.Count - 1; i++)
                {
                    for (int j = i + 1; j < _ppcontrol.Controles.Count; j++)
                    {
                        if (_ppcontrol.Controles[j].Top < _ppcontrol.Controles[i].Top)
                        {
                            Control auxControl;

                            auxControl = _ppcontrol.Controles[i];

                            _ppcontrol.Controles[i] = _ppcontrol.Controles[j];
                            _ppcontrol.Controles[j] = auxControl;
                        }
                    }
                }
            }
        }


        /// <summary>
        /// Chains the groups outermost first. Slot 0 gets the group whose PPGrupo is null, and each
        /// later slot gets the group whose PPGrupo is the one just placed. Reset is called on every
        /// group scanned.
        /// </summary>
        private void SortAgrupamento()
        {

            if (_arrgrupo.Count > 0)
            {
                ppBandGrupo _ppgrupo = null;
                for (int i = 0; i < _arrgrupo.Count; i++)
                {
                    for (int j = i; j < _arrgrupo.Count; j++)
                    {
                        ppBandGrupo _ppairgrupo = (ppBandGrupo)_arrgrupo[j];
                        _ppairgrupo.Reset();
                        // Trace: C (in B), A (top), B (in A). Slot 0 finds A and swaps it in,
                        // giving A,C,B. Slot 1 finds B and swaps it in, giving A,B,C. Slot 2 keeps
                        // C.
                        if (_ppairgrupo.PPGrupo == _ppgrupo)
                        {
                            _arrgrupo[j] = _arrgrupo[i];
                            _arrgrupo[i] = _ppairgrupo;

                            _ppgrupo = _ppairgrupo;
                            break;
                        }
                    }
                }
            }
        }

        internal bool InicioPagina
        {
            get { return _iniciopagina; }
            set { _iniciopagina = value; }
        }

        
        internal bool PrimeiraPagina
        {
            get { return _primeirapagina; }
            set { _primeirapagina = value; }
        }


        internal bool FimDataSet
        {
            get { return _fimdataset; }
            set { _fimdataset = value; }
        }

        internal bool InicioDataSet
        {
            get { return _iniciodataset; }
            set { _iniciodataset = value; }
        }


        /// <summary>
        /// Unlinks every page, band and component, sets Pages to null, and then empties the field
        /// values of the labels in each band control. Pages stays null until CreatePaginasReport
        /// makes a new TPages.
        /// </summary>
        public void DestroyPaginasReport() // limpa o report para ser reaproveitado
        {
            // Because Pages is null after the first call, a second call returns here at once.
            if (Pages == null)
                return;

            int iPage, iBand, iFieldInBand;

            for (iPage = 0; iPage < Pages.Items.Count; iPage++)
            {
                for (iBand = 0; iBand < Pages.Items[iPage].Items.Count; iBand++)
                {
                    for (iFieldInBand = 0; iFieldInBand < Pages.Items[iPage].Items[iBand].BandBase.Componentes.Count; iFieldInBand++)
                    {
                        Pages.Items[iPage].Items[iBand].BandBase.Componentes[iFieldInBand] = null;
                    }
                    Pages.Items[iPage].Items[iBand].BandBase.Componentes.Clear();
                    Pages.Items[iPage].Items[iBand].BandBase.Componentes = null;
                    Pages.Items[iPage].Items[iBand].BandBase = null;
                }
                Pages.Items[iPage].Items.Clear();
                Pages.Items[iPage].Items = null;
            }
            Pages.Items.Clear();
            Pages.Items = null;
            _tpages = null;

            // Group footer bands are included here, although ShowReport only hides and sorts them.
            foreach (Control cPPBandBase in this.Controls)
            {
                if (cPPBandBase.GetType() == typeof(ppBandTitulo) || cPPBandBase.GetType() == typeof(ppBandCabecalho)
                    || cPPBandBase.GetType() == typeof(ppBandRodape) || cPPBandBase.GetType() == typeof(ppBandDetalhe)
                    || cPPBandBase.GetType() == typeof(ppBandGrupoRodape) || cPPBandBase.GetType() == typeof(ppBandGrupo))
                {
                    ppBandBase _ppbandb = (ppBandBase)cPPBandBase;
                    // The cast assumes every control is a ppLabelBase.
                    for (int i = 0; i < _ppbandb.Controles.Count; i++)
                        ((ppLabelBase)_ppbandb.Controles[i]).EsvaziaValorField();
                }
            }

            GC.Collect();
        }

        /// <summary>
        /// Opens Fo_IrPara modally, initialized with this report, and disposes it after it closes.
        /// </summary>
        public void IrPara()
        {
            Fo_IrPara _f_irpara = new Fo_IrPara();
            _f_irpara.InicializaForm(this);
            _f_irpara.ShowDialog();
            _f_irpara.Dispose();
        }

        /// <summary>
        /// Same pattern as IrPara, using the Fo_Busca form.
        /// </summary>
        public void Find()
        {
            Fo_Busca _f_busca = new Fo_Busca();
            _f_busca.InicializaForm(this);
            _f_busca.ShowDialog();
            _f_busca.Dispose();
        }

        /// <summary>
        /// A state machine over Estado. 0 moves to the first record, 1 opens a page, 2 places the
        /// current record's bands, 3 advances, 99 ends with false for a missing or empty table, and
        /// 100 ends with true. A band that does not fit jumps back to case 1. Case 2 then replays
        /// the same record on the new page, skipping bands already marked BandaImpressa.
        /// </summary>
        private bool CreatePaginasReport() // cria as paginas do report
        {

            // Clears any earlier pages, which sets _tpages to null before a new TPages is created
            // just below.
            DestroyPaginasReport();

            Rectangle _height_band_monitor;
            _tpages = new TPages(this);
            GC.Collect();

            _height_band_monitor = new Rectangle();

            int Estado = 0;

            InicioPagina = true;
            PrimeiraPagina = true;
            FimDataSet = false;
            InicioDataSet = true;

            // Lets the page header appear on a page of the last record only on the first page or
            // after a detail band forced the break; see the test in case 2.
            bool bFimCabecalho = true;

            TPage _tpageActual = null;

            // Set when a band forces a page break and cleared when case 3 reaches the next record.
            // While it is set, case 2 skips re-testing groups for changes, so the Modificado marks
            // from before the break still apply when the record is replayed.
            bool bNewPageActive = false;

            // Bands on the current page before the bands of the record (title and header).
            int iBandasInicio = 0;

            while (true)
            {
                switch (Estado)
                {
                    case 0:
                        if (ldx_datatable == null || ldx_datatable.IsEmpty) // dataset não tem registros.
                        {
                            Estado = 99;
                        }
                        else
                        {
                            ldx_datatable.First();
                            Estado = 1;
                            // With a single record FimDataSet is true at once: RecordCount 1 gives
                            // Position 0 == 0.
                            if (ldx_datatable.Position == ldx_datatable.RecordCount - 1)
                                FimDataSet = true;
                        }
                        break;
                    case 1:
                        // A page opened by a break that breaks again before it takes a band of the
                        // record: that band is taller than a page, and every new page would break.
                        if (InicioPagina && _tpages.Items.Count > 1 && _tpageActual.Items.Count == iBandasInicio)
                        {
                            DestroyPaginasReport();
                            MessageBox.Show("Não é possivel incluir banda tamanho do report insuficiente!", "Erro...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return false;
                        }
                        _tpageActual = new TPage();
                        _tpages.Items.Add(_tpageActual);

                        InicioPagina = true;

                        // Each new page starts with the full client area, and this rectangle is
                        // passed by ref to every band's GeraNovaPagina on that page.
                        _height_band_monitor = new Rectangle(0, 0, this.ClientSize.Width, this.ClientSize.Height);

                        Estado = 2;

                        break;
                    case 2:
                        // The title is placed only on the first page, at the first record. A title
                        // that does not fit aborts the run and leaves Pages null.
                        if (_pptitulo != null)
                            if (PrimeiraPagina) // a primeira pagina.
                            {
                                if (InicioDataSet) // inicio do dataset
                                {
                                if (_pptitulo.Print)// imprime titulo
                                {
                                    if (!_pptitulo.BandaCalculada)
                                    {
                                        _pptitulo.CalculaFields();
                                        _pptitulo.BandaCalculada = true;
                                    }

                                    if (!_pptitulo.BandaImpressa)
                                    {
                                        _pptitulo.SetValuesFields();

                                        if (_pptitulo.GeraNovaPagina(ref _height_band_monitor) == true)
                                        {
                                            DestroyPaginasReport();
                                            MessageBox.Show("Não é possivel incluir titulo tamanho do report insuficiente!", "Erro...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                            return false;
                                        }

                                        _tpageActual.Items.Add(new Band(new ppBandBaseRunTime(_pptitulo)));
                                        _pptitulo.BandaImpressa = true;
                                    }
                                }
                            }
                        }

                        if (_ppcabecalho != null)
                        {
                            if (_ppcabecalho.Print)
                            {
                                // The header goes on the first page and, when ImprimeNovaPagina is
                                // set, at the start of each new page.
                                if ((PrimeiraPagina && InicioPagina) // imprime cabecalho 1 pagina
                                    || (InicioPagina && _ppcabecalho.ImprimeNovaPagina))
                                {
                                    
                                    // On the last record the header is held back unless
                                    // bFimCabecalho is still set, which happens on the first page
                                    // or after a detail break.
                                    if (!FimDataSet || bFimCabecalho)
                                    {
                                        if (!_ppcabecalho.BandaCalculada)
                                        {
                                            _ppcabecalho.CalculaFields();
                                            _ppcabecalho.BandaCalculada = true;
                                        }

                                        if (!_ppcabecalho.BandaImpressa)
                                        {
                                            _ppcabecalho.SetValuesFields();

                                            // Unlike later bands, a header that does not fit
                                            // cannot move to another page, so the whole report is
                                            // discarded.
                                            if (_ppcabecalho.GeraNovaPagina(ref _height_band_monitor) == true)
                                            {
                                                DestroyPaginasReport();
                                                MessageBox.Show("Não é possivel incluir novo cabeçalho tamanho do report insuficiente!", "Erro...", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                                return false;
                                            }

                                            _tpageActual.Items.Add(new Band(new ppBandBaseRunTime(_ppcabecalho)));
                                            _ppcabecalho.BandaImpressa = true;
                                            bFimCabecalho = false;
                                        }
                                    }
                                }
                            }
                        }

                        // Cleared on every pass, so only a later detail break turns it back on for
                        // the last record.
                        bFimCabecalho = false;
                        iBandasInicio = _tpageActual.Items.Count;
                        //////////////////////////////////////////////////
                        // Verifica agrupamentos modificados            //
                        //////////////////////////////////////////////////
                        if (!bNewPageActive)
                            foreach (ppBandGrupo _objppbandgrupo in _arrgrupo)
                                if (_objppbandgrupo.ValidaBandaModificada())
                                    _objppbandgrupo.Modificado = true;

                        //////////////////////////////////////////////////
                        // Imprime rodapes agrupamentos que envelopa    //
                        //////////////////////////////////////////////////
                        for (int i = _arrgrupo.Count - 1; i >= 0; i--)
                        {
                            // Innermost group first, the reverse of the nesting order, so an inner
                            // group's closing footer lands above the outer one's.
                            ppBandGrupo _objppbandgrupo = (ppBandGrupo)_arrgrupo[i];


                            if (_objppbandgrupo.PPGrupoRodape != null) // existe rodapé
                            {
                                // Once the group header is on a page, the footer it re-armed is
                                // left for the end of the group, also after a page break.
                                if (!_objppbandgrupo.PPGrupoRodape.BandaImpressa && !_objppbandgrupo.BandaImpressa)
                                {
                                    if (_objppbandgrupo.PPGrupoRodape.Print) // imprime rodape
                                    {
                                        if (_objppbandgrupo.Modificado)
                                        {
                                            // On the first record there is no earlier group to
                                            // close, so the footer is only calculated.
                                            if (!InicioDataSet) // nao é o primeiro registro do dataset
                                            {
                                                if (!_objppbandgrupo.PPGrupoRodape.BandaImpressa)
                                                {
                                                    // The footer is placed before this record's
                                                    // CalculaFields call on it, then emptied and marked
                                                    // printed.
                                                    _objppbandgrupo.PPGrupoRodape.SetValuesFields();

                                                    if (_objppbandgrupo.PPGrupoRodape.GeraNovaPagina(ref _height_band_monitor) == true)
                                                    {
                                                        bNewPageActive = true;
                                                        Estado = 1;
                                                        PrimeiraPagina = false;
                                                        // Leaves BandaImpressa false, so on the new page
                                                        // this footer is the first band the replay tries
                                                        // again.
                                                        goto case 1;
                                                    }
                                                    _tpageActual.Items.Add(new Band(new ppBandBaseRunTime(_objppbandgrupo.PPGrupoRodape)));
                                                    _objppbandgrupo.PPGrupoRodape.EsvaziaValoresFields();
                                                    _objppbandgrupo.PPGrupoRodape.BandaImpressa = true;
                                                }

                                                if (!_objppbandgrupo.PPGrupoRodape.BandaCalculada)
                                                {
                                                    _objppbandgrupo.PPGrupoRodape.CalculaFields();
                                                    _objppbandgrupo.PPGrupoRodape.BandaCalculada = true;
                                                }
                                            }
                                            else
                                            {
                                                if (!_objppbandgrupo.PPGrupoRodape.BandaCalculada)
                                                {
                                                    _objppbandgrupo.PPGrupoRodape.CalculaFields();
                                                    _objppbandgrupo.PPGrupoRodape.BandaCalculada = true;
                                                }
                                            }
                                        }
                                        else if (!_objppbandgrupo.PPGrupoRodape.BandaCalculada)
                                        {
                                            _objppbandgrupo.PPGrupoRodape.CalculaFields();
                                            _objppbandgrupo.PPGrupoRodape.BandaCalculada = true;
                                        }
                                    }
                                }
                            }
                        }

                        //////////////////////////////////////////////////
                        // Imprime cabeçalhos agrupamentos              //
                        //////////////////////////////////////////////////
                        foreach (ppBandGrupo _objppbandgrupo in _arrgrupo)
                        {
                            // Outermost group first. A changed group's header is placed, and an
                            // unchanged group is only calculated.
                            if (!_objppbandgrupo.BandaImpressa)
                            {
                                if (_objppbandgrupo.Print) // imprime cabecalho do grupo
                                {
                                    if (_objppbandgrupo.Modificado) // verifica se o agrupamento foi modificado
                                    {
                                        if (!_objppbandgrupo.BandaCalculada)
                                        {
                                            _objppbandgrupo.CalculaFields();
                                            _objppbandgrupo.BandaCalculada = true;
                                        }

                                        if (!_objppbandgrupo.BandaImpressa)
                                        {
                                            _objppbandgrupo.SetValuesFields();

                                            // A group header that does not fit moves to a new page
                                            // instead of aborting; bNewPageActive keeps its
                                            // Modificado mark for the replay.
                                            if (_objppbandgrupo.GeraNovaPagina(ref _height_band_monitor) == true)
                                            {
                                                bNewPageActive = true;
                                                Estado = 1;
                                                PrimeiraPagina = false;
                                                goto case 1;
                                            }

                                            _tpageActual.Items.Add(new Band(new ppBandBaseRunTime(_objppbandgrupo)));

                                            _objppbandgrupo.BandaImpressa = true; // apaga da memória.

                                            // reinicia o rodape do grupo para que possa imprimir.
                                            if (_objppbandgrupo.PPGrupoRodape != null)
                                            {
                                                // When the last record changes group, the old footer
                                                // is placed above and then this header. Clearing the
                                                // footer's flags lets the end-of-data loop place a
                                                // footer for the new group as well.
                                                _objppbandgrupo.PPGrupoRodape.BandaImpressa = false;
                                                _objppbandgrupo.PPGrupoRodape.BandaCalculada = false;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        if (!_objppbandgrupo.BandaCalculada)
                                        {
                                            _objppbandgrupo.CalculaFields();
                                            _objppbandgrupo.BandaCalculada = true;
                                        }
                                    }
                                }
                            }
                        }

                        if (_ppdetalhe != null) // detalhe
                        {
                            if (!_ppdetalhe.BandaImpressa)
                            {
                                if (_ppdetalhe.Print)// imprime detalhe
                                {
                                    if (!_ppdetalhe.BandaCalculada)
                                    {
                                        _ppdetalhe.CalculaFields();
                                        _ppdetalhe.BandaCalculada = true;
                                    }

                                    if (!_ppdetalhe.BandaImpressa)
                                    {
                                        _ppdetalhe.SetValuesFields();

                                        // A detail break also sets bFimCabecalho, so the page
                                        // header repeats on the new page even during the last
                                        // record.
                                        if (_ppdetalhe.GeraNovaPagina(ref _height_band_monitor) == true)
                                        {
                                            bNewPageActive = true;
                                            Estado = 1;
                                            PrimeiraPagina = false;
                                            bFimCabecalho = true;
                                            goto case 1;
                                        }

                                        _tpageActual.Items.Add(new Band(new ppBandBaseRunTime(_ppdetalhe)));
                                        _ppdetalhe.BandaImpressa = true;
                                    }
                                }
                            }
                        }

                        //////////////////////////////////////////////////
                        // Imprime rodapes agrupamentos ao final liberar//
                        // recursos da parte da base da página          //
                        //////////////////////////////////////////////////
                        if (FimDataSet)
                        {
                            // After the last record's detail, every group footer not yet printed
                            // is placed, innermost first.
                            for (int i = _arrgrupo.Count - 1; i >= 0; i--)
                            {
                                ppBandGrupo _objppbandgrupo = (ppBandGrupo)_arrgrupo[i];

                                if (_objppbandgrupo.PPGrupoRodape != null) // existe rodape
                                {
                                    if (!_objppbandgrupo.PPGrupoRodape.BandaImpressa)
                                    {
                                        if (_objppbandgrupo.PPGrupoRodape.Print) // imprime rodape
                                        {
                                            if (!_objppbandgrupo.PPGrupoRodape.BandaImpressa)
                                            {
                                                _objppbandgrupo.PPGrupoRodape.SetValuesFields();

                                                if (_objppbandgrupo.PPGrupoRodape.GeraNovaPagina(ref _height_band_monitor) == true)
                                                {
                                                    bNewPageActive = true;
                                                    Estado = 1;
                                                    PrimeiraPagina = false;
                                                    goto case 1;
                                                }
                                                _tpageActual.Items.Add(new Band(new ppBandBaseRunTime(_objppbandgrupo.PPGrupoRodape)));
                                                _objppbandgrupo.PPGrupoRodape.EsvaziaValoresFields();
                                                _objppbandgrupo.PPGrupoRodape.BandaImpressa = true; // apaga da memória.
                                            }

                                            if (!_objppbandgrupo.PPGrupoRodape.BandaCalculada)
                                            {
                                                _objppbandgrupo.PPGrupoRodape.CalculaFields();
                                                _objppbandgrupo.PPGrupoRodape.BandaCalculada = true;
                                            }
                                        }
                                    }
                                }
                            }

                        }


                        //////////////////////////////////////////////////
                        // Imprime rodape                               //
                        //////////////////////////////////////////////////
                        if (_pprodape != null) // imprime rodape
                        {
                            if (!_pprodape.BandaImpressa)
                            {
                                if (_pprodape.Print)
                                {
                                    // Only the last record places the report footer, so it appears
                                    // once at the end; earlier records only calculate it.
                                    if (FimDataSet) // fim dataset
                                    {
                                        if (!_pprodape.BandaCalculada)
                                        {
                                            _pprodape.CalculaFields();
                                            _pprodape.BandaCalculada = true;
                                        }

                                        if (!_pprodape.BandaImpressa)
                                        {
                                            _pprodape.SetValuesFields();

                                            if (_pprodape.GeraNovaPagina(ref _height_band_monitor) == true)
                                            {
                                                bNewPageActive = true;
                                                Estado = 1;
                                                PrimeiraPagina = false;
                                                goto case 1;
                                            }

                                            _tpageActual.Items.Add(new Band(new ppBandBaseRunTime(_pprodape)));

                                            _pprodape.EsvaziaValoresFields();
                                            _pprodape.BandaImpressa = true; // apaga da memória.
                                        }
                                    }
                                    else // não é o fim
                                    {
                                        if (!_pprodape.BandaCalculada)
                                        {
                                            _pprodape.CalculaFields();
                                            _pprodape.BandaCalculada = true;
                                        }
                                    }
                                }
                            }
                        }

                        // Reached only when every band of the record fit. All flags, including
                        // Modificado, are cleared so that the next record starts fresh.
                        if (Estado != 1)
                        {
                            if (_pptitulo != null)
                            {
                                _pptitulo.BandaImpressa = false;
                                _pptitulo.BandaCalculada = false;
                            }
                            if (_ppcabecalho != null)
                            {
                                _ppcabecalho.BandaImpressa = false;
                                _ppcabecalho.BandaCalculada = false;
                            }
                            foreach (ppBandGrupo _objppbandgrupo in _arrgrupo)
                            {
                                _objppbandgrupo.BandaImpressa = false;
                                _objppbandgrupo.BandaCalculada = false;
                                _objppbandgrupo.Modificado = false;
                                if (_objppbandgrupo.PPGrupoRodape != null)
                                {
                                    _objppbandgrupo.PPGrupoRodape.BandaImpressa = false;
                                    _objppbandgrupo.PPGrupoRodape.BandaCalculada = false;
                                }
                            }
                            if (_ppdetalhe != null)
                            {
                                _ppdetalhe.BandaImpressa = false;
                                _ppdetalhe.BandaCalculada = false;
                            }
                            if (_pprodape != null)
                            {
                                _pprodape.BandaImpressa = false;
                                _pprodape.BandaCalculada = false;
                            }

                            Estado = 3;
                     
                            break;
                        }
                        else
                            break;
                    case 3:
                        // When Next fails the table is exhausted, and state 100 ends the run with
                        // true.
                        if (ldx_datatable.Next())
                        {
                            InicioPagina = false;
                            InicioDataSet = false;
                            bNewPageActive = false;

                            Estado = 2;

                            // FimDataSet turns on at the last record, for example position 4 of 5
                            // records, so end-of-data footers go out during that record's pass.
                            if (ldx_datatable.Position == ldx_datatable.RecordCount - 1)
                                FimDataSet = true;
                        }
                        else
                            Estado = 100;
                        break;
                    case 99:
                        goto concluido_com_erro;
                    case 100:
                        goto concluido;
                    default:
                        break;
                }
            }
        // Reached only for a missing or empty table; Pages then exists but holds no pages.
        concluido_com_erro:

            return false;

        concluido:

            return true;
        }
    }
}
