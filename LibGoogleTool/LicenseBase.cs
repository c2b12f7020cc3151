using System;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using LibGoogleTool.Properties;
using Microsoft.VisualBasic;

namespace LibGoogleTool
{
    /// <summary>
    /// Trial period from the install date; after it a key made from this machine's product id is
    /// needed.
    /// </summary>
    public abstract class LicenseBase
    {
        private readonly int tryIntervalDate;
        private readonly DateTime installDate;
        private readonly string purchaseUrl;

        protected LicenseBase(int tryIntervalDate, DateTime installDate, string purchaseUrl)
        {
            this.tryIntervalDate = tryIntervalDate;
            this.installDate = installDate;
            this.purchaseUrl = purchaseUrl;
        }

        /// <summary>The key that unlocks the given product id.</summary>
        public abstract string Pid2Key(string pid);

        /// <summary>
        /// Passes inside the trial or with the stored key; otherwise asks for the key, stores a
        /// matching one and throws LicenseExpiredException for anything else.
        /// </summary>
        public void Check()
        {
            if (DateTime.Today < installDate.Date.AddDays(tryIntervalDate))
            {
                return;
            }

            var pid = GetPid();
            var key = Pid2Key(pid);
            if (Settings.Default.LicenseKey == key)
            {
                return;
            }

            var input = Interaction.InputBox(string.Format(Resources.msg_LicenseExpired, purchaseUrl, pid), Application.ProductName, "");
            if (input.Trim() != key)
            {
                throw new LicenseExpiredException();
            }
            Settings.Default.LicenseKey = key;
            Settings.Default.Save();
        }

        /// <summary>16 letters and digits derived from this machine and user.</summary>
        private static string GetPid()
        {
            using (var sha = SHA1.Create())
            {
                var hash = sha.ComputeHash(Encoding.UTF8.GetBytes(Environment.MachineName + "\\" + Environment.UserName));
                return string.Concat(hash.Take(8).Select(b => b.ToString("X2")));
            }
        }
    }
}
