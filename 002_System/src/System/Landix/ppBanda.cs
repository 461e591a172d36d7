/*
 * Declares two report band types derived from ppBandBase that appear in the designer; the header
 * band adds one browsable flag in the Report category, which it only stores.
 */
using System.ComponentModel;
using System.Drawing;

namespace System.Landix
{
	[ToolboxBitmap(typeof(System.Landix.ppBandRodape))]
	[DesignTimeVisible(true)]
	public class ppBandRodape : System.Landix.ppBandBase
	{
		public ppBandRodape() : base()
		{
		}
		
	}

	[DesignTimeVisible(true)]
	[ToolboxBitmap(typeof(System.Landix.ppBandCabecalho))]
	public class ppBandCabecalho : System.Landix.ppBandBase
	{
		private bool _imprimenovapagina;
		
		[Category("Report"), Browsable(true)]
		public bool ImprimeNovaPagina
		{
			get {return this._imprimenovapagina;}
			set {this._imprimenovapagina = value;}
		}
		
		public ppBandCabecalho() : base()
		{
		}

	}
}
