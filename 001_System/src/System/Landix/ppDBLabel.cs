using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace System.Landix
{
	[DesignTimeVisible(true)]
	public class ppDBLabel	: ppLabelBase
	{
		private		string				_field = "";

        public String Field
		{ get { return _field; }
		  set { _field = value; }
		}

		internal override void SetValueField() 
		{
			string			texto = "";
			
			// Assumes the parent is a ppBandBase; any other parent makes this cast throw.
			ppBandBase		band =(ppBandBase)Parent;

			Object obj = band.DataSource.FieldByName(Field).AsObject;
			texto = "";
			if (obj != null) texto = obj.ToString();

			// Only IFormattable values use DisplayFormat; an empty format keeps plain ToString,
			// and null becomes empty text.
			if (obj is IFormattable && DisplayFormat != null && DisplayFormat != string.Empty)
				texto = ((IFormattable)obj).ToString(DisplayFormat, null);

			if (Ajustar)
			{
				Win32Helper.DT           _dt;
				// Only TopLeft and TopCenter are mapped; every other alignment measures as
				// right-aligned.
				if (TextAlign == ContentAlignment.TopLeft) _dt = Win32Helper.DT.TOP; else
				if (TextAlign == ContentAlignment.TopCenter) _dt = Win32Helper.DT.CENTER; else
				                          _dt = Win32Helper.DT.RIGHT;
				// Height is measured at the current client width, so the label grows or shrinks
				// vertically to fit the text.
				Size dim   = Win32Helper.GetDrawTextSize(this, texto, ClientSize.Width, _dt);
				this.Height = dim.Height;
			}
			this.Text = texto;
		    if (this.Height > 0 && this.Bottom > MaxButton)
		    {
		        MaxButton = this.Bottom;
		    }
        }
	}
}
