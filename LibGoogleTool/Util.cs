using System;
using System.Net;
using System.Windows.Forms;
using LibGoogleTool.Properties;

namespace LibGoogleTool
{
    public static class Util
    {
        /// <summary>
        /// Lets web requests use TLS 1.2, which the Google services require.
        /// </summary>
        public static void Initialize()
        {
            ServicePointManager.SecurityProtocol |= SecurityProtocolType.Tls12;
        }

        /// <summary>
        /// Update KB2468871 of .NET 4.0 is part of every later runtime: only a runtime older than
        /// 4.0.30319.17020 is told to install it.
        /// </summary>
        public static void CheckInstalled_KB2468871()
        {
            if (Environment.Version < new Version(4, 0, 30319, 17020))
            {
                MessageBoxEx.Show(Resources.msg_KB2468871, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
    }
}
