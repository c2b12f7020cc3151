using System;
using System.Diagnostics;
using System.Net;
using System.Windows.Forms;
using LibGoogleTool.Properties;

namespace LibGoogleTool
{
    public static class WebAccess
    {
        public enum MessageFlag
        {
            /// <summary>Background check at start: speaks only when there is an update.</summary>
            LazyThread,
            /// <summary>Asked for by the user: also says "up to date" or shows the error.</summary>
            EventAccess,
        }

        /// <summary>
        /// Reads the newest version from "version.txt" beside url, and offers the download page
        /// url when it is newer than the running version. Returns the install date it was given.
        /// </summary>
        public static DateTime UpdateAccessCheckUpdate(MessageFlag flag, DateTime installDate, string url)
        {
            try
            {
                string newest;
                using (var client = new WebClient())
                {
                    newest = client.DownloadString(new Uri(new Uri(url), "version.txt")).Trim();
                }
                var current = new Version(Application.ProductVersion);
                if (new Version(newest) > current)
                {
                    if (MessageBoxEx.Show(string.Format(Resources.msg_NewVersion, newest, current), MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes)
                    {
                        Process.Start(url);
                    }
                }
                else if (flag == MessageFlag.EventAccess)
                {
                    MessageBoxEx.Show(string.Format(Resources.msg_LatestVersion, current), MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                if (flag == MessageFlag.EventAccess)
                {
                    MessageBoxEx.Show(ex.Message, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return installDate;
        }
    }
}
