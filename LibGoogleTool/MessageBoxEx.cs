/*
 * Message box helpers that always use the product name as the caption, so callers pass only text,
 * buttons and icon.
 */
using System.Windows.Forms;

namespace LibGoogleTool
{
    /// <summary>
    /// MessageBox captioned with the product name.
    /// </summary>
    public static class MessageBoxEx
    {
        public static DialogResult Show(string text, MessageBoxButtons buttons)
        {
            // A box with no icon.
            return Show(text, buttons, MessageBoxIcon.None);
        }

        public static DialogResult Show(string text, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            return MessageBox.Show(text, Application.ProductName, buttons, icon);
        }
    }
}
