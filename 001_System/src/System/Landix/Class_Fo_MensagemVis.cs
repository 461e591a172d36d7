namespace System.Landix
{
	static class Class_Fo_MensagemVis
	{
		/// <summary>
		/// Shared by every caller; Form must be set before InicalizaForm runs.
		/// </summary>
		private static Fo_MensagemVis _form;
		
		internal static Fo_MensagemVis Form
		{
			get
			{
				return _form;
			}
			set
			{
				_form = value;
			}
		}
		
		/// <summary>
		/// Copies the DE, PARA, SOBRE and DSMSG fields of the grid's current row into the viewer's
		/// text boxes.
		/// </summary>
		internal static void InicalizaForm(Fenvivik_DataGrid _grid)
		{
			Form.txt_de.Text     = _grid.FieldByName("DE").AsString;
			Form.txt_para.Text   = _grid.FieldByName("PARA").AsString;
			Form.txt_sobre.Text  = _grid.FieldByName("SOBRE").AsString;
			Form.txt_obs.Text    = _grid.FieldByName("DSMSG").AsString;
		}
	}
}
