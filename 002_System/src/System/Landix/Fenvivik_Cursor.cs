/*
 * Show switches the current cursor to the wait cursor, and Hide switches it back to the default.
 */
using System.Windows.Forms;

namespace System.Landix
{
  public static class Fenvivik_Cursor
  {
    public static void Show() { Cursor.Current = Cursors.WaitCursor; }
    public static void Hide() { Cursor.Current = Cursors.Default; }
  }
}
