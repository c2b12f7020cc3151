/*
 * Tests startup concerns: the license key format and trial check, the UI culture chosen for each
 * language setting, and the lazy update check against servers reporting different versions. The
 * trial test changes the saved install date and sets it back to today at the end.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using LibGoogleTool;
using Xunit;

namespace gCalendarSync.Tests
{
    [Collection("app")]
    public class StartTests
    {
        private readonly AppFixture app;
        public StartTests(AppFixture app) { this.app = app; }

        [Fact]
        public void Pid2KeyMapsGroupsOfFourAndRejectsOtherCharacters()
        {
            var license = new License();
            // Each group of four input characters yields one group of output. A character outside
            // its table, such as the dash in the last case, raises KeyNotFoundException.
            Assert.Equal("SVZx-vlea-4tJC-wMy8", license.Pid2Key("ABCD1234abcdWXYZ"));
            // No dash after the sixteenth character, one after the twentieth.
            Assert.Equal("SVZx-vlea-4tJC-wMy8FvFv-", license.Pid2Key("ABCD1234abcdWXYZ0101"));
            Assert.Throws<KeyNotFoundException>(() => license.Pid2Key("ABCD-234abcdWXYZ"));
        }

        [Fact]
        public void CheckPassesInsideTheTrialAndAsksForAKeyAfterIt()
        {
            // One day short of the trial length passes with no dialog. At the full trial length,
            // Check throws, and AnswerDialogs closes any dialog it opens so the test does not
            // hang.
            LibGoogleTool.Properties.Settings.Default.InstallDate = DateTime.Today.AddDays(1 - License.TRY_INTERVAL_DATE);
            Assert.False(AppFixture.AnswerDialogs(() => new License().Check()));

            LibGoogleTool.Properties.Settings.Default.InstallDate = DateTime.Today.AddDays(-License.TRY_INTERVAL_DATE);
            Assert.Throws<LicenseExpiredException>(() => AppFixture.AnswerDialogs(() => new License().Check()));
            LibGoogleTool.Properties.Settings.Default.InstallDate = DateTime.Today;
        }

        [Fact]
        public void UILocaleFollowsTheLanguageChoice()
        {
            // The System choice returns the installed UI culture itself.
            Assert.Equal(CultureInfo.InstalledUICulture, clsOs.GetUILocale(eLang.System));
            Assert.Equal("en-US", clsOs.GetUILocale(eLang.English).Name);
            Assert.Equal("ja-JP", clsOs.GetUILocale(eLang.Japanese).Name);
        }

        /// <summary>Runs the lazy update check against a site, and tells whether it showed a dialog.</summary>
        private static bool LazyCheckShowsDialog(string url)
        {
            var installDate = new DateTime(2026, 1, 2);
            // Whatever it finds, the call returns the install date it was given.
            return AppFixture.AnswerDialogs(() =>
                Assert.Equal(installDate, WebAccess.UpdateAccessCheckUpdate(WebAccess.MessageFlag.LazyThread, installDate, url)));
        }

        [Fact]
        public void LazyUpdateCheckSpeaksOnlyOfANewerVersion()
        {
            // The fixture's server reports 0.0.1 and no dialog appears. The second server reports
            // 99.0, and only the port in the URL is swapped so the download path stays the same.
            Assert.False(LazyCheckShowsDialog(app.SiteUrl));
            var port = AppFixture.FreePort();
            var newer = new CalendarServer.CalendarServer(port, "99.0");
            newer.Start();
            try
            {
                Assert.True(LazyCheckShowsDialog(app.SiteUrl.Replace(":" + app.Port + "/", ":" + port + "/")));
            }
            finally
            {
                // Stopped in finally so the extra server does not outlive a failed assertion.
                newer.Stop();
            }
        }
    }
}
