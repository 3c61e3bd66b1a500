using System;
using System.Windows.Forms;

namespace CanonController
{
    static class ControlExtensions
    {
        /// <summary>
        /// Runs the action on the control's UI thread, so lens events raised on other threads can
        /// update the form.
        /// </summary>
        public static void SafeInvoke<T>(this T control, Action<T> action) where T : Control
        {
            if (control.InvokeRequired)
                control.Invoke(action, control);
            else
                action(control);
        }
    }
}
