using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;


namespace System.Landix
{
    /// <summary>
    /// Tracks the current page of a ppReport. Each successful move repaints the report. A move with
    /// nowhere to go returns false and leaves both the position and the report untouched.
    /// </summary>
    public class TPages
    {
        private TPagesCollection items;
        private int _position = 0;
        private ppReport _report;

        public int Position
        {
            // The setter is not checked against Items.Count and does not repaint.
            set { _position = value; }
            get { return _position; }
        }

        public TPagesCollection Items
        {
            get { return items; }
            set { items = value; }
        }

        public TPages(ppReport report)
        {
            _report = report;
            items = new TPagesCollection();
        }

        public bool First()
        {
            // With no pages, First and Last return false and Position keeps its value.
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

        public bool Next()
        {
            // With an empty collection Count - 1 is -1, so this returns false. With 3 pages and
            // position 2 it also returns false.
            if (_position >= (Items.Count - 1))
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

    [DesignTimeVisible(false)]
    public class ppLabelBase : Label
    {
        private String _displayformat = "";
        private bool _calculagrupo;
        private bool _ajustar;
        /// <summary>
        /// Greatest Bottom seen by SetValueField. Here it only grows and is never reset.
        /// </summary>
        internal int MaxButton = 0;

        [Category("Report")]
        [Browsable(true)]
        public virtual bool Ajustar
        {
            get { return _ajustar; }
            set { _ajustar = value; }
        }
        [Category("Report")]
        [Browsable(true)]
        public virtual string DisplayFormat
        {
            get
            {

                return _displayformat;

            }
            set
            {

                _displayformat = value;

            }
        }

        [Browsable(true)]
        [Category("Report")]
        public virtual bool CalculaGrupo
        {
            get
            {
                return _calculagrupo;
            }
            set
            {
                _calculagrupo = value;
            }
        }




        public ppLabelBase()
        {
        }


        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
        }

        internal virtual void CalcField()
        {

        }

        internal virtual void EsvaziaValorField()
        {

        }

        internal virtual void SetValueField()
        {
            // Labels with zero height are left out, so they never push MaxButton down the page.
            if (this.Height > 0 && this.Bottom > MaxButton)
                MaxButton = this.Bottom;
        }



    }

}
