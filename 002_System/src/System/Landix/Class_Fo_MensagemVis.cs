/*
 * Keeps one shared form in a static property and fills that form's four text boxes from the DE,
 * PARA, SOBRE and DSMSG fields of a grid.
 */
using System.Data.Common;

namespace System.Landix
{
    internal static class Class_Fo_MensagemVis
    {
        #region Propriedades

        private static Fo_MensagemVis _form;
        internal static Fo_MensagemVis Form
        {
            get { return Class_Fo_MensagemVis._form; }
            set { Class_Fo_MensagemVis._form = value; }
        }
        #endregion

        #region Metodos

        /// <summary>
        /// Form must be assigned beforehand, since every line dereferences it without a null check.
        /// </summary>
        internal static void InicalizaForm(Fenvivik_DataGrid _grid)
        {
            Form.txt_de.Text = _grid.FieldByName("DE").AsString;
            Form.txt_para.Text = _grid.FieldByName("PARA").AsString;
            Form.txt_sobre.Text = _grid.FieldByName("SOBRE").AsString;
            Form.txt_obs.Text = _grid.FieldByName("DSMSG").AsString;
        }

        #endregion
    }
}
