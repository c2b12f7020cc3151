/*
 * Builds one shared environment for every test class in the "app" collection. Environment
 * variables point the program's data folder, its Outlook item store file and its desktop folder
 * into a new temp folder. A local calendar server is started on a free port, and the Calendar API
 * client is pointed at it. A token file is written so that Authorize signs in without asking
 * anyone. Parallel runs are turned off for the assembly because all tests share this process-wide
 * state. AnswerDialogs and ResetOutlook are static helpers that tests wrap around code that opens
 * dialogs or reads the Outlook store.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Google.Apis.Util.Store;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace gCalendarSync.Tests
{
    /// <summary>
    /// One program environment for all tests: a fresh data folder (settings, token store, the
    /// Outlook stand-in's store), the stand-in Calendar server, and Google signed in.
    /// </summary>
    public class AppFixture : IDisposable
    {
        /// <summary>
        /// The GUID in the folder name keeps each run's files apart from those of any earlier run.
        /// </summary>
        public static readonly string Home = Path.Combine(Path.GetTempPath(), "gcs-test-" + Guid.NewGuid().ToString("N"));
        public readonly CalendarServer.CalendarServer Server;
        public readonly string SiteUrl;
        public readonly int Port;

        public AppFixture()
        {
            // These variables are set before the server starts and before sign-in, so any code
            // that reads them during this constructor sees the test folder.
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Home);
            Environment.SetEnvironmentVariable("OUTLOOK_STUB_STORE", Path.Combine(Home, "store.xml"));
            Environment.SetEnvironmentVariable("XDG_DESKTOP_DIR", Directory.CreateDirectory(Path.Combine(Home, "Desktop")).FullName);
            // The version passed to the server is the one the update check compares against;
            // StartTests expects no dialog for this version.
            var port = Port = FreePort();
            Server = new CalendarServer.CalendarServer(port, "0.0.1");
            Server.Start();
            SiteUrl = string.Format("http://localhost:{0}/gCalendarSync/download/", port);
            Environment.SetEnvironmentVariable("GOOGLE_CALENDAR_BASE_URI", string.Format("http://localhost:{0}/calendar/v3/", port));

            // The token response is saved in this store under the key "user", so Authorize can
            // load it. Its very large expires_in, about a hundred years in seconds, keeps it from
            // counting as expired during the run.
            var store = new FileDataStore("gCalendarSync", false).FolderPath;
            Directory.CreateDirectory(store);
            File.WriteAllText(Path.Combine(store, "Google.Apis.Auth.OAuth2.Responses.TokenResponse-user"),
                "{\"access_token\":\"t\",\"token_type\":\"Bearer\",\"refresh_token\":\"r\",\"expires_in\":3153600000,\"IssuedUtc\":\"2020-01-01T00:00:00Z\"}");
            Google.Google.GetInstance().Authorize();
        }

        /// <summary>
        /// Runs the action while a user answers each dialog it opens at once: with its default
        /// button, or by closing it. Tells whether one opened.
        /// </summary>
        public static bool AnswerDialogs(Action action, bool accept = false)
        {
            // A Windows Forms timer ticks only through a message loop, so it fires while the
            // action pumps messages, for example while a modal dialog is open. Each tick answers
            // every open form except the main and option windows and records that one appeared.
            var shown = false;
            var timer = new Timer { Interval = 200 };
            timer.Tick += (sender, e) =>
            {
                foreach (var dialog in Application.OpenForms.Cast<Form>().Where(f => !(f is frmMain) && !(f is frmOption)).ToList())
                {
                    shown = true;
                    if (accept) dialog.AcceptButton.PerformClick(); else dialog.Close();
                }
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                // Stopping the timer in finally keeps it from answering later tests' dialogs even
                // when the action throws, as the license test expects it to.
                timer.Stop();
            }
            return shown;
        }

        public static int FreePort()
        {
            // Binding to port 0 lets the operating system choose an unused loopback port. The
            // listener is stopped at once so the caller can bind that port.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Starts the Outlook stand-in anew on the given store file content.</summary>
        public static void ResetOutlook(string storeXml)
        {
            var path = Environment.GetEnvironmentVariable("OUTLOOK_STUB_STORE");
            // Passing null deletes the store file so the next instance starts empty. ClearInstance
            // makes the next GetInstance open the store again, so it sees the new content.
            if (storeXml == null) File.Delete(path); else File.WriteAllText(path, storeXml);
            Outlook.Outlook.ClearInstance();
        }

        public void Dispose()
        {
            // Runs once, after all tests of the collection; the temp folder is left in place.
            Server.Stop();
        }
    }

    /// <summary>
    /// xUnit creates one AppFixture for this collection and hands it to the constructor of each
    /// test class marked with the "app" collection.
    /// </summary>
    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
