/*
 * Declares a band that adds nothing to ppBandBase except toolbox and designer attributes.
 */
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;

namespace System.Landix
{
    [ToolboxBitmap(typeof(ppBandDetalhe)), DesignTimeVisible(true)]
    public class ppBandDetalhe : ppBandBase
    {
        public ppBandDetalhe()
        {
        }
    }
}
