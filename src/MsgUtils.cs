using System;
using System.Windows.Forms;

namespace eLeReSConfigurator
{
    /// <summary>
    /// Message boxes titled from ExtStr. A call from a worker thread is shown on the thread of the
    /// topmost open window, over that window.
    /// </summary>
    public static class MsgUtils
    {
        public static void MessageInfo(string text)
        {
            Show(text, ResManager.getLString("INFORMATION"), MessageBoxIcon.Information);
        }

        public static void MessageError(string text)
        {
            Show(text, ResManager.getLString("ERROR"), MessageBoxIcon.Error);
        }

        private static void Show(string text, string title, MessageBoxIcon icon)
        {
            Form owner = Application.OpenForms.Count > 0 ? Application.OpenForms[Application.OpenForms.Count - 1] : null;
            if (owner == null)
            {
                MessageBox.Show(text, title, MessageBoxButtons.OK, icon);
            }
            else if (owner.InvokeRequired)
            {
                owner.Invoke(new Action<string, string, MessageBoxIcon>(Show), text, title, icon);
            }
            else
            {
                MessageBox.Show(owner, text, title, MessageBoxButtons.OK, icon);
            }
        }
    }
}
