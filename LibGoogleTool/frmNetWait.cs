using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace LibGoogleTool
{
    /// <summary>
    /// Small "connecting" window shown while network work runs off the UI thread.
    /// </summary>
    public partial class frmNetWait : Form
    {
        public frmNetWait(Icon icon)
        {
            InitializeComponent();
            this.Icon = icon;
        }

        /// <summary>
        /// Runs the action on a worker thread while the window shows, closes the window and
        /// rethrows the action's exception.
        /// </summary>
        public void Execute(Action action)
        {
            ExceptionDispatchInfo error = null;
            this.Shown += (sender, e) => Task.Run(() =>
            {
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    error = ExceptionDispatchInfo.Capture(ex);
                }
            }).ContinueWith(t => this.BeginInvoke((Action)this.Close));
            this.ShowDialog();
            if (error != null)
            {
                error.Throw();
            }
        }
    }
}
