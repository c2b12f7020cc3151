/*
 * Initialises the utilities and log4net, runs the main form until it closes, then saves both the
 * application's settings and LibGoogleTool's settings.
 */
using System;
using System.Windows.Forms;
using Google.Apis.Calendar.v3.Data;
using LibGoogleTool;

namespace gCalendarSync
{
	static class Program
	{
		/// <summary>
		/// アプリケーションのメイン エントリ ポイントです。
		/// </summary>
		[STAThread]
		static void Main()
		{
			Util.Initialize();

			var logAcc = new log4netAccessor();
			logAcc.Initialize();

			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			Application.Run(new frmMain());
			Properties.Settings.Default.Save();
			LibGoogleTool.Properties.Settings.Default.Save();
		}
	}
}
