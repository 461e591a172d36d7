/*
 * Decides whether a group band should print by comparing its field's current value in the parent
 * report's data table with the value saved when the band last printed. ValidaBandaModificada reads
 * the current value, SetValuesFields saves it as the previous one, and Reset clears both. Groups
 * chain through PPGrupo, and Fields and Values walk that chain.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Collections;

namespace System.Landix
{
	/// <summary>
	/// Represents a Group band in the report. This band
	/// is printed when the grouped field changes value.
	/// </summary>
	[ToolboxBitmap(typeof(ppBandGrupo))]
	[DesignTimeVisible(true)]
	public class ppBandGrupo : ppBandBase
	{
		private object _objant;
		private object _objatu;
		private ppBandGrupo _ppgrupo;
		private ppBandGrupoRodape _ppgruporodape;
		private string _field;
		private bool _modificado = true;

		internal bool Modificado 
		{
			get{ return _modificado;}
			set{ _modificado = value;}
		}
		/// <summary>
		/// Subgrupo.
		/// </summary>
		[ Category("Report")]
		[ Browsable(true) ]
		public ppBandGrupo PPGrupo
		{
			get{return _ppgrupo;}
			set{_ppgrupo=value;}
		}

		[ Browsable(true) ]
		[ Category("Report")]
		public ppBandGrupoRodape PPGrupoRodape
		{
			get{return _ppgruporodape;}
			set{_ppgruporodape = value;}
		}
		/// <summary>
		/// Campo agrupador.
		/// </summary>
		[ Category("Report")]
		[ Browsable(true) ]
		public string Field
		{
			get{return _field;}
			set{_field=value;}
		}
		internal override ArrayList Fields
		{
			get
			{
				ArrayList a = new ArrayList();
				ppBandGrupo _aux = this;
				// The do-while always adds this band before visiting subgroups, so a band with no
				// subgroup yields a one-item list.
				do{
					a.Add(_aux.Field);
				}while((_aux = _aux.PPGrupo)!=null);
				return a;
			}
		}
		internal override ArrayList Values
		{
			get
			{
				ArrayList a = new ArrayList();
				ppBandGrupo _aux = this;
				do{
					a.Add(_aux._objatu);
				}while((_aux = _aux.PPGrupo)!=null);
				return a;
			}
		}

		internal bool ValidaBandaModificada() 
		{	
			// The cast throws InvalidCastException unless the band's Parent is a ppReport.
			ppReport ppr = (ppReport)Parent;
			_objatu = ppr.ldx_datatable.FieldByName(Field).AsObject;
			if (PPGrupo==null)
				return !_objatu.Equals(_objant);
			else
				return !(_objatu.Equals(_objant) && PPGrupo.Modificado==false);
		}

		internal override void SetValuesFields()
		{
			base.SetValuesFields ();
			_objant = _objatu;
		}
		internal void Reset()
		{
			_objant = null;
			_objatu = null;
		}
	}
}
