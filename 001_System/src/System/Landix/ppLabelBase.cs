using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace System.Landix
{
	[DesignTimeVisible(false)]
	public class ppLabelBase	: Label
	{
		private		bool				_calculagrupo;
		private		bool				_ajustar;
	    private     string              _displayformat = "";
        /// <summary>
        /// Tracks the largest Bottom seen so far among sized labels; it only grows, never shrinks
        /// here.
        /// </summary>
        internal    int                 MaxButton;

        [Category("Report"), Browsable(true)]
        public virtual bool Ajustar
        { get { return _ajustar; } 
          set { _ajustar = value; } 
        }
        [Browsable(true), Category("Report")]
        public virtual string DisplayFormat
        { get { return _displayformat; } 
          set { _displayformat = value; } 
        }
        [Category("Report"), Browsable(true)]
        public virtual bool CalculaGrupo
        { get { return _calculagrupo; } 
          set { _calculagrupo = value; } 
        }

        public ppLabelBase()
		{ 
		} 

		protected override void OnResize(EventArgs e)
		{ 
			base.OnResize(e); 
		} 
		
		/// <summary>
		/// Empty here; subclasses supply the behaviour.
		/// </summary>
		internal virtual void CalcField()
		{
		}

		internal virtual void EsvaziaValorField() 
		{
		} 
		
		internal virtual void SetValueField() 
		{
		    // Zero-height labels are left out so they cannot push the tracked bottom.
		    if (this.Height > 0 && this.Bottom > MaxButton)
            {
                MaxButton = this.Bottom;
            }
		} 
	}
}
