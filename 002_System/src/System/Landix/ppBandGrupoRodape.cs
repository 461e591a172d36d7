/*
 * Declares a ppBandBase subtype that adds no behavior and appears in the designer toolbox.
 */
using System.Drawing;
using System.ComponentModel;

namespace System.Landix
{
    [DesignTimeVisible(true),
     ToolboxBitmap(typeof(ppBandGrupoRodape))]
    public class ppBandGrupoRodape : ppBandBase
    {
        public ppBandGrupoRodape()
        {
           
        }
    }
}
