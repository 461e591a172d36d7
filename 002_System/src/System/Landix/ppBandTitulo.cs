/*
 * Declares ppBandTitulo, a ppBandBase subclass with no members of its own, shown in the designer
 * toolbox with its own bitmap.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Landix;

namespace System
{
    namespace Landix
    {
        [DesignTimeVisible(true)]
        [ToolboxBitmap(typeof(ppBandTitulo))]
        public class ppBandTitulo : ppBandBase
        {
            public ppBandTitulo()
                : base()
            {
            }
        }
    }
}
