/*
 * Static helpers that bring a form's window to the foreground, set full-screen flags, and show
 * modal dialogs. A shared flag controls whether activation events reactivate a stored top form.
 */
using System;
using System.Windows.Forms;

namespace System.Landix
{
    public class Ldx_Dialogs
    {
        static bool _lockchange = true;
        static Form m_top;

        /// <summary>
        /// The private constructor means the class cannot be instantiated from outside; only its
        /// static members are used.
        /// </summary>
        private Ldx_Dialogs() { }

        /// <summary>
        /// Gets the form's window handle by setting mouse capture on the form, reading it back
        /// through Win32Helper.GetCapture, and then releasing capture. A maximized form hides the
        /// task bar and start icon; any other state shows them.
        /// </summary>
        public static void Activate(Form _form)
        {

            _lockchange = true;
            _form.Capture = true;
            IntPtr h = Win32Helper.GetCapture();
            _form.Capture = false;

            Win32Helper.SetForegroundWindow(h);
            if (_form.WindowState == FormWindowState.Maximized)
                Win32Helper.SHFullScreen(h, Win32Helper.FullScreenFlags.HideTaskBar | Win32Helper.FullScreenFlags.HideStartIcon);
            else
                Win32Helper.SHFullScreen(h, Win32Helper.FullScreenFlags.ShowTaskBar | Win32Helper.FullScreenFlags.ShowStartIcon);
        }


        public static DialogResult ShowDialog(Form _dialog, Control _parent)
        {
            _lockchange = true;
            return _dialog.ShowDialog();
        }

        /// <summary>
        /// Returns at once while _lockchange is true, and both Activate and ShowDialog set it to
        /// true.
        /// </summary>
        static void form_Activated(object sender, EventArgs e)
        {
            if (_lockchange)
                return;
            if (m_top != null)
                Activate(m_top);
        }

        static void form_Closed(object sender, EventArgs e)
        {
            m_top = null;
        }
    }
}
