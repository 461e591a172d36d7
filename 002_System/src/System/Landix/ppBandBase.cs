using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace System.Landix
{
    /// <summary>
    /// Base of the report and of every band: a container of ppLabelBase labels that the report
    /// calculates, fills and lays out on its pages.
    /// </summary>
    [DesignTimeVisible(false)]
    public class ppBandBase : Panel
    {
        private bool _print = true;
        private bool _alturadinamica;
        private bool _bandaimpressa;
        private bool _bandacalculada;
        private List<Control> _controles = new List<Control>();

        [Category("Report"), Browsable(true)]
        public virtual bool Print
        {
            get { return _print; }
            set { _print = value; }
        }

        /// <summary>
        /// The band's height follows the lowest bottom of its labels after their values are set.
        /// </summary>
        [Category("Report"), Browsable(true)]
        public bool AlturaDinamica
        {
            get { return _alturadinamica; }
            set { _alturadinamica = value; }
        }

        /// <summary>
        /// The labels of the band, filled by ppReport.ShowReport (sorted by Top when AlturaDinamica).
        /// </summary>
        internal List<Control> Controles
        {
            get { return _controles; }
        }

        internal bool BandaImpressa
        {
            get { return _bandaimpressa; }
            set { _bandaimpressa = value; }
        }

        internal bool BandaCalculada
        {
            get { return _bandacalculada; }
            set { _bandacalculada = value; }
        }

        /// <summary>
        /// The table of the report the band lies in.
        /// </summary>
        [Browsable(false)]
        public Fenvivik_DbDataTable DataSource
        {
            get { return ((ppReport)Parent).DataSource; }
        }

        /// <summary>
        /// Fields and values that restrict the group totals (CalculaGrupo); none outside a group.
        /// </summary>
        internal virtual ArrayList Fields
        {
            get { return new ArrayList(); }
        }

        internal virtual ArrayList Values
        {
            get { return new ArrayList(); }
        }

        public ppBandBase()
        {
        }

        /// <summary>
        /// Adds the current record to the running totals of the labels.
        /// </summary>
        internal void CalculaFields()
        {
            foreach (ppLabelBase _label in Controles)
                _label.CalcField();
        }

        /// <summary>
        /// Gives every label its text for the current record. With AlturaDinamica the band takes the
        /// height down to the lowest label bottom (labels of height zero left out).
        /// </summary>
        internal virtual void SetValuesFields()
        {
            int _fundo = 0;

            foreach (ppLabelBase _label in Controles)
            {
                _label.MaxButton = 0;
                _label.SetValueField();
                if (_label.MaxButton > _fundo)
                    _fundo = _label.MaxButton;
            }

            if (AlturaDinamica)
                this.Height = _fundo;
        }

        /// <summary>
        /// Clears the running totals of the labels once they are printed.
        /// </summary>
        internal void EsvaziaValoresFields()
        {
            foreach (ppLabelBase _label in Controles)
                _label.EsvaziaValorField();
        }

        /// <summary>
        /// True when the band does not fit in what is left of the page. Otherwise the band takes its
        /// height from the top of the free area and false is returned.
        /// </summary>
        internal bool GeraNovaPagina(ref Rectangle _rec)
        {
            if (this.Height > _rec.Height)
                return true;

            _rec.Y += this.Height;
            _rec.Height -= this.Height;
            return false;
        }

        /// <summary>
        /// Hooks run just before and just after the band is copied onto a page.
        /// </summary>
        protected internal virtual void ppbeforeprint()
        {
        }

        protected internal virtual void ppafterprint()
        {
        }
    }
}
