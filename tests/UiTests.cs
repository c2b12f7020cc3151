/*
 * These UI tests drive the options dialog, the sync detail control and the main form through their
 * private fields, which they reach by reflection. They click buttons and pump messages so that
 * each handler's effects can be checked straight away. Most tests begin with SavePair, which
 * resets the Outlook store, makes sure both Google calendars exist and persists exactly one pair.
 * Dialogs that a click raises are answered through AppFixture.AnswerDialogs, and the main-form
 * tests end by running a real message loop that a timer closes.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using LibGoogleTool;
using Xunit;

namespace gCalendarSync.Tests
{
    /// <summary>
    /// Joining the "app" collection makes xunit run these tests one at a time with the others in
    /// that collection. They share one AppFixture, and with it the same settings and services.
    /// </summary>
    [Collection("app")]
    public class UiTests
    {
        public UiTests(AppFixture app) { }

        /// <summary>
        /// Looks up a non-public instance field by its exact name. A misspelt name makes GetField
        /// return null and this throws NullReferenceException. A field of another type throws
        /// InvalidCastException.
        /// </summary>
        private static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private static void Click(object owner, string button)
        {
            Field<Button>(owner, button).PerformClick();
            // DoEvents processes the window messages the handler queued, so the test's next check
            // sees their effects.
            Application.DoEvents();
        }

        private static void Choose(TabPage page, string combo, string item)
        {
            var box = Field<ComboBox>(((TabPageSyncDetail)page).SyncCont, combo);
            // A null item clears the selection, which is how a test presents a missing choice to
            // validation.
            if (item == null) box.SelectedIndex = -1; else box.SelectedItem = item;
        }

        private static string Error(TabPage page, string combo)
        {
            var control = ((TabPageSyncDetail)page).SyncCont;
            // ErrorProvider.GetError returns an empty string when no error is set, so NotEmpty
            // means validation marked this combo.
            return Field<ErrorProvider>(control, "errorProvider1").GetError(Field<ComboBox>(control, combo));
        }

        /// <summary>Saved settings with one pair of the calendar "Ui" and the default folder.</summary>
        private static void SavePair()
        {
            AppFixture.ResetOutlook(OutlookTests.Store(""));
            var google = Google.Google.GetInstance();
            // A label is created only when its lookup throws GoogleLabelNotFoundException, so
            // calendars left by an earlier run are reused. Both labels must exist because tests
            // pick either one.
            foreach (var label in new[] { "Ui", "Ui2" })
            {
                try { google.GetCalendarId(label); } catch (GoogleLabelNotFoundException) { google.MakeCalendarLabel(label); }
            }
            // The saved list is replaced, not appended to, so every test starts from exactly one
            // pair. Save persists it, so a later Reload returns it.
            Properties.Settings.Default.SyncDetails = new System.Collections.Generic.List<SyncDetail> {
                new SyncDetail { GoogleLabel = "Ui", OutlookLabel = @"\\Outlook\Calendar" } };
            Properties.Settings.Default.Save();
        }

        [Fact]
        public void OkKeepsTheDialogOpenOnAMissingOrTwiceUsedChoiceAndSavesAGoodSet()
        {
            SavePair();
            using (var form = new frmOption())
            {
                form.Show();
                var tab = Field<TabControl>(form, "tab");
                // The dialog builds one TabPageSyncDetail per saved pair, so the single saved pair
                // gives a single page.
                Assert.Equal("Ui", Assert.IsType<TabPageSyncDetail>(Assert.Single(tab.TabPages.Cast<TabPage>())).GetData().GoogleLabel);
                Click(form, "btnAddPage");
                var second = tab.TabPages[1];

                // The cases run in turn: no Google calendar, then "Ui", which the first page
                // already uses, then an Outlook folder the first page already uses. Each one has
                // to leave an error on its combo.
                Choose(second, "cmbGoogleCalendarLabel", null);
                Click(form, "btnOk");
                Assert.NotEmpty(Error(second, "cmbGoogleCalendarLabel"));
                Choose(second, "cmbGoogleCalendarLabel", "Ui");
                Click(form, "btnOk");
                Assert.NotEmpty(Error(second, "cmbGoogleCalendarLabel"));
                Choose(second, "cmbGoogleCalendarLabel", "Ui2");
                Choose(second, "cmbOutlookCalendarLabel", @"\\Outlook\Calendar");
                Click(form, "btnOk");
                Assert.NotEmpty(Error(second, "cmbOutlookCalendarLabel"));
                Assert.False(form.IsDisposed);
                // While any page is invalid, Ok neither closes the dialog nor writes the settings.
                Assert.Single(Properties.Settings.Default.SyncDetails);

                Choose(second, "cmbOutlookCalendarLabel", @"\\Outlook\Calendar\Sub");
                Click(form, "btnOk");
                Assert.True(form.IsDisposed);
            }
            // Reload rereads the persisted values, so the check proves both pairs were saved, not
            // only changed in memory.
            Properties.Settings.Default.Reload();
            Assert.Equal(new[] { @"Ui \\Outlook\Calendar", @"Ui2 \\Outlook\Calendar\Sub" },
                Properties.Settings.Default.SyncDetails.Select(d => d.GoogleLabel + " " + d.OutlookLabel));
        }

        [Fact]
        public void OkAfterChangingALinkedPairAsksAndClearsItsLinks()
        {
            SavePair();
            // The saved pair gets one link so that changing it has links to clear.
            Properties.Settings.Default.SyncDetails[0].LinkDataList.Add(new LinkData { GoogleId = "g", OutlookId = "o" });
            using (var form = new frmOption())
            {
                form.Show();
                Choose(Field<TabControl>(form, "tab").TabPages[0], "cmbGoogleCalendarLabel", "Ui2");
                // The Ok click runs under AnswerDialogs with true as the answer to the question it
                // raises. The pair is then saved with the new label and no links.
                Assert.True(AppFixture.AnswerDialogs(() => Click(form, "btnOk"), true));
                Assert.True(form.IsDisposed);
            }
            var pair = Assert.Single(Properties.Settings.Default.SyncDetails);
            Assert.Equal("Ui2", pair.GoogleLabel);
            Assert.Empty(pair.LinkDataList);
        }

        [Fact]
        public void TabsAreAddedAndDeletedButNeverTheLastAndCancelDropsChanges()
        {
            SavePair();
            using (var form = new frmOption())
            {
                form.Show();
                var tab = Field<TabControl>(form, "tab");
                // Delete starts disabled because only one page exists.
                Assert.False(Field<Button>(form, "btnDeletePage").Enabled);
                Click(form, "btnAddPage");
                Assert.Equal(2, tab.TabPages.Count);
                Assert.Equal("New", tab.SelectedTab.Text);
                // The first delete removes the added page. The second, with one page left, must
                // remove nothing.
                Click(form, "btnDeletePage");
                Click(form, "btnDeletePage");
                Assert.Single(tab.TabPages);

                // The interval setting follows the control at once, so 95 shows in memory before
                // any button is pressed. Cancel then restores the saved 60.
                Field<NumericUpDown>(form, "numSyncInterval").Value = 95;
                Assert.Equal(95, Properties.Settings.Default.numSyncIntervalValue2);
                Click(form, "btnCancel");
                Assert.True(form.IsDisposed);
            }
            Assert.Equal(60, Properties.Settings.Default.numSyncIntervalValue2);
        }

        [Fact]
        public void SyncDetailControlReadsVerifiesAndMarksErrors()
        {
            SavePair();
            var google = Google.Google.GetInstance().GetCalendarList();
            var outlook = Outlook.Outlook.GetInstance().GetCalendarFolderList();
            // RangePaste goes in as 20 and GetData returns 12, as the assertion below pins. The
            // other values come back as given.
            var detail = new SyncDetail { GoogleLabel = "Ui2", OutlookLabel = @"\\Outlook\Calendar\Sub", SyncWay = SyncWays.OtoG, RangePaste = 20, RangeFeture = 2, AcceptedOnly = true };
            using (var form = new Form())
            {
                var control = new SyncDetailControl(detail, google, outlook);
                form.Controls.Add(control);
                form.Show();
                var data = control.GetData();
                Assert.Equal(new object[] { "Ui2", @"\\Outlook\Calendar\Sub", SyncWays.OtoG, 12, 2, true },
                    new object[] { data.GoogleLabel, data.OutlookLabel, data.SyncWay, data.RangePaste, data.RangeFeture, data.AcceptedOnly });
                // The control passes the same link list instance on rather than a new one.
                Assert.Same(detail.LinkDataList, data.LinkDataList);

                Assert.True(control.Verify(google, outlook));
                // With only the first Outlook folder offered, the saved "Sub" folder cannot be
                // found. Verify fails and the folder combo's error names it.
                Assert.False(control.Verify(google, outlook.Take(1).ToList()));
                var folderError = Field<ErrorProvider>(control, "errorProvider1").GetError(Field<ComboBox>(control, "cmbOutlookCalendarLabel"));
                Assert.Contains("Sub", folderError);
                // Any other failure of SyncDetail.Verify also gives false.
                Assert.False(control.Verify(null, outlook));

                // SetError puts the duplicated-label exception on the Google calendar combo, with
                // a message that contains the label.
                control.SetError(new GoogleLabelDuplicatedException("Ui2"));
                Assert.Contains("Ui2", Field<ErrorProvider>(control, "errorProvider1").GetError(Field<ComboBox>(control, "cmbGoogleCalendarLabel")));
            }
        }

        [Fact]
        public void DefaultPairMigratesTheLegacyLinkTable()
        {
            // Resetting with null leaves no saved folder data, so only the defaults and the legacy
            // file feed GetDefaultData.
            AppFixture.ResetOutlook(null);
            var legacy = Path.Combine(Application.UserAppDataPath, "..", "Setting.xml");
            // The legacy table sits in the parent of UserAppDataPath and holds one link from g1 to
            // o1.
            File.WriteAllText(legacy, "<LinkTable><data><LinkData><GoogleId>g1</GoogleId><OutlookId>o1</OutlookId></LinkData></data></LinkTable>");
            var detail = SyncDetail.GetDefaultData();
            Assert.Equal("o1", Assert.Single(detail.LinkDataList).OutlookId);
            // Reading the legacy file deletes it, so the second GetDefaultData call finds no
            // links.
            Assert.False(File.Exists(legacy));
            Assert.Equal(@"\\Outlook\Calendar", detail.OutlookLabel);
            Assert.Equal(SyncWays.Both, detail.SyncWay);
            Assert.Empty(SyncDetail.GetDefaultData().LinkDataList);
        }
    
        [Fact]
        public void TextsFollowTheChosenLanguage()
        {
            SavePair();
            // The range U+3040 to U+9FFF runs from Hiragana through the CJK Unified Ideographs. A
            // single such character counts a text as Japanese.
            Func<string, bool> japanese = text => text.Any(c => c >= '\u3040' && c <= '\u9fff');
            foreach (var language in new[] { eLang.Japanese, eLang.English })
            {
                // The culture is set before the form is built, because its texts and the resource
                // strings are looked up under the current UI culture.
                System.Threading.Thread.CurrentThread.CurrentUICulture = clsOs.GetUILocale(language);
                using (var form = new frmOption())
                {
                    form.Show();
                    var page = (TabPageSyncDetail)Field<TabControl>(form, "tab").TabPages[0];
                    var texts = new[] { form.Text, Field<Label>(page.SyncCont, "label15").Text,
                        Properties.Resources.msgChangeLanguage, LibGoogleTool.Properties.Resources.msg_LatestVersion };
                    // Each text must contain Japanese characters only when Japanese is chosen.
                    // English texts with no such character pass.
                    Assert.All(texts, text => Assert.Equal(language == eLang.Japanese, japanese(text)));
                }
            }
        }

        [Fact]
        public void ExitEndsTheRunAndHidesTheTrayIcon()
        {
            SavePair();
            // FirstTime false and an install date of today are set before frmMain is built.
            LibGoogleTool.Properties.Settings.Default.FirstTime = false;
            LibGoogleTool.Properties.Settings.Default.InstallDate = DateTime.Today;
            using (var main = new frmMain())
            {
                // A WinForms timer ticks on the UI thread, so exit is clicked from inside the loop
                // Application.Run starts. Stopping it first makes it fire only once.
                var timer = new Timer { Interval = 200 };
                timer.Tick += (sender, e) => { timer.Stop(); Field<ToolStripMenuItem>(main, "exitToolStripMenuItem").PerformClick(); };
                main.Shown += (sender, e) => timer.Start();
                Application.Run(main);
                Assert.False(Field<NotifyIcon>(main, "notifyIcon1").Visible);
            }
        }

        [Fact]
        public void OneSyncLoopRunsFromTheFirstRunOnAndAfterEachSyncNow()
        {
            SavePair();
            // With no saved pairs, building frmMain opens the options dialog, which the confirm
            // timer below closes.
            Properties.Settings.Default.SyncDetails = null;
            LibGoogleTool.Properties.Settings.Default.FirstTime = false;
            LibGoogleTool.Properties.Settings.Default.InstallDate = DateTime.Today;
            var confirm = new Timer { Interval = 200 };
            // The timer ticks inside the dialog's own message loop and clicks Ok on every open
            // options dialog. The constructor can then return.
            confirm.Tick += (sender, e) => { foreach (var option in Application.OpenForms.OfType<frmOption>().ToList()) Click(option, "btnOk"); };
            confirm.Start();
            using (var main = new frmMain())
            {
                confirm.Stop();
                // The first run's options dialog has started the loop; showing the form starts no second one.
                var loop = Field<System.Threading.Tasks.Task>(main, "taskSync");
                System.Threading.Tasks.Task shownLoop = null;
                bool stuck = false, synced = false;
                var timer = new Timer { Interval = 200 };
                timer.Tick += (sender, e) =>
                {
                    timer.Stop();
                    shownLoop = Field<System.Threading.Tasks.Task>(main, "taskSync");
                    // A second Sync now at once stops the loop that the first one started, instead of waiting
                    // for it for ever. Clicked from a task on the form's thread, the handlers start their tasks
                    // there too, so that loop has not run yet when the second click comes.
                    System.Threading.Tasks.Task.Factory.StartNew(() =>
                    {
                        var sync = Field<ToolStripMenuItem>(main, "syncToolStripMenuItem");
                        // The watchdog first fires after 10 seconds and then every second. It
                        // marks the run stuck and cancels the sync token so that a hung click
                        // ends. Leaving the using block disposes it.
                        using (new System.Threading.Timer(_ => { stuck = true; Field<System.Threading.CancellationTokenSource>(main, "taskSyncToken").Cancel(); }, null, 10000, 1000))
                        {
                            try
                            {
                                sync.PerformClick();
                                sync.PerformClick();
                                synced = true;
                            }
                            finally
                            {
                                // Exit is clicked even if a click throws, so Application.Run
                                // always returns and the asserts run.
                                Field<ToolStripMenuItem>(main, "exitToolStripMenuItem").PerformClick();
                            }
                        }
                    }, System.Threading.CancellationToken.None, System.Threading.Tasks.TaskCreationOptions.None, System.Threading.Tasks.TaskScheduler.FromCurrentSynchronizationContext());
                };
                main.Shown += (sender, e) => timer.Start();
                Application.Run(main);
                Assert.Same(loop, shownLoop);
                Assert.True(synced);
                Assert.False(stuck);
                // Once exit has been handled, the sync loop has finished.
                Assert.True(Field<System.Threading.Tasks.Task>(main, "taskSync").IsCompleted);
            }
        }

        [Fact]
        public void GetLogCopiesTheLogWhereTheUserSaysSo()
        {
            LibGoogleTool.Properties.Settings.Default.FirstTime = false;
            LibGoogleTool.Properties.Settings.Default.InstallDate = DateTime.Today;
            Properties.Settings.Default.SyncDetails = new System.Collections.Generic.List<SyncDetail>();
            // The log file is written with known text so the copy can be compared against it.
            Directory.CreateDirectory(Path.GetDirectoryName(log4netAccessor.LogFileName));
            File.WriteAllText(log4netAccessor.LogFileName, "log line");
            using (var main = new frmMain())
            {
                // The save dialog opens on the desktop with the log's own name.
                Assert.True(AppFixture.AnswerDialogs(() => Field<ToolStripMenuItem>(main, "getLogToolStripMenuItem").PerformClick(), true));
            }
            // The expected copy is on the desktop, under the log file's own name.
            var copy = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), Path.GetFileName(log4netAccessor.LogFileName));
            Assert.Equal("log line", File.ReadAllText(copy));
        }
    }
}
