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
            Assert.Equal("SVZx-vlea-4tJC-wMy8", license.Pid2Key("ABCD1234abcdWXYZ"));
            // No dash after the sixteenth character, one after the twentieth.
            Assert.Equal("SVZx-vlea-4tJC-wMy8FvFv-", license.Pid2Key("ABCD1234abcdWXYZ0101"));
            Assert.Throws<KeyNotFoundException>(() => license.Pid2Key("ABCD-234abcdWXYZ"));
        }

        [Fact]
        public void CheckPassesInsideTheTrial()
        {
            LibGoogleTool.Properties.Settings.Default.InstallDate = DateTime.Today.AddDays(1 - License.TRY_INTERVAL_DATE);
            new License().Check();
        }

        [Fact]
        public void UILocaleFollowsTheLanguageChoice()
        {
            Assert.Equal(CultureInfo.InstalledUICulture, clsOs.GetUILocale(eLang.System));
            Assert.Equal("en-US", clsOs.GetUILocale(eLang.English).Name);
            Assert.Equal("ja-JP", clsOs.GetUILocale(eLang.Japanese).Name);
        }

        [Fact]
        public void LazyUpdateCheckIsSilentWhenUpToDate()
        {
            var installDate = new DateTime(2026, 1, 2);
            Assert.Equal(installDate, WebAccess.UpdateAccessCheckUpdate(WebAccess.MessageFlag.LazyThread, installDate, app.SiteUrl));
        }
    }
}
