using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;

namespace LibGoogleTool
{
    /// <summary>
    /// Product name, version, copyright and a link to the homepage.
    /// </summary>
    public partial class FrmAboutBox : Form
    {
        private readonly string url;

        public FrmAboutBox(string url)
        {
            InitializeComponent();
            this.url = url;
            var assembly = Assembly.GetEntryAssembly();
            var copyright = (AssemblyCopyrightAttribute)Attribute.GetCustomAttribute(assembly, typeof(AssemblyCopyrightAttribute));
            this.Text = Application.ProductName;
            this.lblProductName.Text = Application.ProductName;
            this.lblVersion.Text = string.Format(Properties.Resources.msg_Version, Application.ProductVersion);
            this.lblCopyright.Text = copyright == null ? "" : copyright.Copyright;
            this.linkHomepage.Text = url;
        }

        private void linkHomepage_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // On .NET Framework, Process.Start with an address goes through the shell, which opens
            // it in the default browser.
            Process.Start(this.url);
        }
    }
}
