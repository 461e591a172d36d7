/*
 * An empty class: its only member is a parameterless constructor.
 */
namespace Microsoft.WindowsCE.Forms 
{
    public class InputPanel
    {
        public InputPanel()
        { 
        }
    }
}
