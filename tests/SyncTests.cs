/*
 * Runs whole sync passes between a new Google calendar and the Outlook default folder, both ways
 * and one way, then checks each side through the API and the store. Pair resets the store, creates
 * the calendar and keeps it in cal for GoogleEvents, so it must run first in each test. SyncTwice
 * syncs and then confirms that a second pass rewrites nothing. The tests then edit, delete or add
 * items, sync again, and check the pair's link list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Apis.Calendar.v3.Data;
using gCalendarSync.ExtensionMethods;
using LibGoogleTool;
using Xunit;

namespace gCalendarSync.Tests
{
    [Collection("app")]
    public class SyncTests
    {
        /// <summary>
        /// Static because xUnit makes a new instance for each test, so every test gets a new label:
        /// Sync1, Sync2 and so on.
        /// </summary>
        private static int count;
        private readonly DateTime day = DateTime.Today.AddDays(2).AddHours(10);
        private CalendarListEntry cal;

        public SyncTests(AppFixture app) { }

        /// <summary>A pair of a new Google calendar and the default folder of a store holding items.</summary>
        private SyncDetail Pair(SyncWays way, string items = "")
        {
            AppFixture.ResetOutlook(OutlookTests.Store(items));
            var label = "Sync" + ++count;
            cal = Google.Google.GetInstance().MakeCalendarLabel(label);
            return new SyncDetail { GoogleLabel = label, OutlookLabel = @"\\Outlook\Calendar", SyncWay = way };
        }

        private IList<Event> GoogleEvents()
        {
            // One list request without paging or time bounds.
            return Google.Google.Service.Events.List(cal.Id).Execute().Items;
        }

        private EventExList OutlookEvents()
        {
            var outlook = Outlook.Outlook.GetInstance();
            return outlook.GetEventList(outlook.GetDefaultFolder(), 3, 3, false);
        }

        private static string[] Subjects(IEnumerable<EventExBase> list) { return list.Select(e => e.Subject).OrderBy(s => s).ToArray(); }
        private static string[] Subjects(IEnumerable<Event> list) { return list.Select(e => e.Summary).OrderBy(s => s).ToArray(); }

        /// <summary>Syncs without error, then checks that a second pass changes nothing.</summary>
        private void SyncTwice(SyncDetail pair)
        {
            // Sync returns false after a pass without error. The second pass must leave every id
            // and update time, down to the tick, unchanged on both sides.
            Assert.False(pair.Sync());
            var google = GoogleEvents().Select(e => e.Id + e.Updated.Value.Ticks).ToList();
            var outlook = OutlookEvents().Select(e => e.EntryID + e.LastModificationTime.Ticks).ToList();
            Assert.False(pair.Sync());
            Assert.Equal(google, GoogleEvents().Select(e => e.Id + e.Updated.Value.Ticks));
            Assert.Equal(outlook, OutlookEvents().Select(e => e.EntryID + e.LastModificationTime.Ticks));
        }

        [Fact]
        public void BothWaysAddsUpdatesNewerAndDeletes()
        {
            // A timed Outlook item, plus an all-day item running from midnight to the next
            // midnight.
            var pair = Pair(SyncWays.Both, OutlookTests.Item("outlook", day) + string.Format("<item subject='all day' start='{0}' end='{1}' allDay='true' />",
                OutlookTests.Date(day.Date), OutlookTests.Date(day.Date.AddDays(1))));
            GoogleTests.Insert(cal, GoogleTests.Timed("google", day.AddDays(1)));
            SyncTwice(pair);
            Assert.Equal(new[] { "all day", "google", "outlook" }, Subjects(GoogleEvents()));
            // The all-day item reaches Google with a date-only start.
            Assert.Equal(day.Date.ToString("yyyy-MM-dd"), GoogleEvents().Single(e => e.Summary == "all day").Start.Date);
            Assert.Equal(new[] { "all day", "google", "outlook" }, Subjects(OutlookEvents()));
            // Three links, one for each pair of copies.
            Assert.Equal(3, pair.LinkDataList.Count);

            var g = GoogleEvents().First(e => e.Summary == "google");
            g.Summary = "google edited";
            Google.Google.Service.Events.Update(g, cal.Id, g.Id).Execute();
            var o = (Outlook.Eventex)OutlookEvents().First(e => e.Subject == "outlook");
            o.Subject = "outlook edited";
            o.Update();
            SyncTwice(pair);
            Assert.Equal(new[] { "all day", "google edited", "outlook edited" }, Subjects(GoogleEvents()));
            Assert.Equal(new[] { "all day", "google edited", "outlook edited" }, Subjects(OutlookEvents()));

            // Edited on both sides: the later edit, in Outlook, wins.
            g = GoogleEvents().First(e => e.Summary == "google edited");
            g.Summary = "google side";
            Google.Google.Service.Events.Update(g, cal.Id, g.Id).Execute();
            // The pause gives the Outlook edit a later modification time than the Google edit.
            System.Threading.Thread.Sleep(20);
            // The Outlook copy still carries the subject from the previous sync.
            o = (Outlook.Eventex)OutlookEvents().First(e => e.Subject == "google edited");
            o.Subject = "outlook side";
            o.Update();
            SyncTwice(pair);
            Assert.Equal(new[] { "all day", "outlook edited", "outlook side" }, Subjects(GoogleEvents()));
            Assert.Equal(new[] { "all day", "outlook edited", "outlook side" }, Subjects(OutlookEvents()));

            // Deleting on either side removes the linked copy on the other, leaving one event and
            // one link.
            Google.Google.Service.Events.Delete(cal.Id, GoogleEvents().First(e => e.Summary == "outlook side").Id).Execute();
            OutlookEvents().First(e => e.Subject == "outlook edited").Delete();
            SyncTwice(pair);
            Assert.Equal(new[] { "all day" }, Subjects(GoogleEvents()));
            Assert.Equal(new[] { "all day" }, Subjects(OutlookEvents()));
            Assert.Single(pair.LinkDataList);
        }

        [Fact]
        public void GoogleToOutlookCopiesOneWayAndRestoresABrokenLink()
        {
            var pair = Pair(SyncWays.GtoO, OutlookTests.Item("outlook only", day));
            GoogleTests.Insert(cal, GoogleTests.Timed("google", day));
            SyncTwice(pair);
            // In Google-to-Outlook mode, the Outlook-only item is removed and never copied.
            Assert.Equal(new[] { "google" }, Subjects(GoogleEvents()));
            Assert.Equal(new[] { "google" }, Subjects(OutlookEvents()));

            // The next pass recreates the deleted Outlook copy from Google and keeps a single
            // link.
            OutlookEvents().Single().Delete();
            SyncTwice(pair);
            Assert.Equal(new[] { "google" }, Subjects(OutlookEvents()));
            Assert.Single(pair.LinkDataList);
        }

        [Fact]
        public void OutlookToGoogleCopiesOneWayAndRestoresABrokenLink()
        {
            var pair = Pair(SyncWays.OtoG, OutlookTests.Item("outlook", day));
            GoogleTests.Insert(cal, GoogleTests.Timed("google only", day));
            SyncTwice(pair);
            // In Outlook-to-Google mode, the Google-only event is removed and never copied.
            Assert.Equal(new[] { "outlook" }, Subjects(GoogleEvents()));
            Assert.Equal(new[] { "outlook" }, Subjects(OutlookEvents()));

            Google.Google.Service.Events.Delete(cal.Id, GoogleEvents().Single().Id).Execute();
            SyncTwice(pair);
            Assert.Equal(new[] { "outlook" }, Subjects(GoogleEvents()));
            Assert.Single(pair.LinkDataList);
        }

        [Fact]
        public void RecurringSeriesCrossBothWaysWithTheirExceptions()
        {
            var start = OutlookTests.NextMonday();
            // daysOfWeek 2 is Monday in Outlook's day mask, matching NextMonday. The series runs
            // eight weeks; its second occurrence is deleted and its third is moved a day later.
            var outlookSeries = OutlookTests.Item("outlook series", start.AddHours(3), "", string.Format(
                "<recurrence type='olRecursWeekly' daysOfWeek='2' interval='1' occurrences='8'><exception originalDate='{0}' />"
                + "<exception originalDate='{1}'>{2}</exception></recurrence>",
                OutlookTests.Date(start.AddDays(7).AddHours(3)), OutlookTests.Date(start.AddDays(14).AddHours(3)),
                OutlookTests.Item("outlook moved", start.AddDays(15).AddHours(3))));
            var pair = Pair(SyncWays.Both, outlookSeries);
            // A plain event stays when a new recurring event is added to its calendar.
            GoogleTests.Insert(cal, GoogleTests.Timed("plain", day));
            // The Google series is first built as an Outlook item in a folder outside the synced
            // one, then inserted into the calendar from that item together with its exceptions.
            Google.Eventex.CreateItem((Outlook.Eventex)OutlookTests_GoogleSeriesInOutlook(start), cal);
            SyncTwice(pair);

            Assert.Equal(new[] { "outlook series", "plain", "weekly" }, Subjects(OutlookEvents()));
            var google = Google.Google.GetInstance().GetEventList(cal, 3, 3);
            Assert.Equal(new[] { "outlook series", "plain", "weekly" }, Subjects(google));
            // The Outlook occurrence count reaches Google as an UNTIL end date.
            Assert.StartsWith("RRULE:FREQ=WEEKLY;BYDAY=MO;UNTIL=", GoogleEvents().Single(e => e.Summary == "outlook series").Recurrence.Single());
            // Every recurring series matches its Google counterpart and keeps both of its
            // exceptions.
            foreach (var o in OutlookEvents().Where(e => e.IsRecurring))
            {
                var g = google.Single(e => e.Subject == o.Subject);
                Assert.True(g.IsSame(o));
                Assert.Equal(2, g.Recurrence.Exceptions.List.Count);
            }
        }

        /// <summary>The Google series of OutlookTests, put into a scratch Outlook item first.</summary>
        private EventExBase OutlookTests_GoogleSeriesInOutlook(DateTime start)
        {
            // Old is an appointment folder outside the synced default calendar.
            var folder = Outlook.Outlook.GetInstance().GetCalendarFolder(@"\\Outlook\Archive\Old");
            return Outlook.Eventex.CreateItem(OutlookTests.GoogleSeries("weekly", start), folder);
        }

        [Fact]
        public void AcceptedOnlyLeavesOutDeclinedInvitations()
        {
            var pair = Pair(SyncWays.OtoG, OutlookTests.Item("declined", day, "response='olResponseDeclined'") + OutlookTests.Item("mine", day)
                + OutlookTests.Item("organized", day, "response='olResponseOrganized'"));
            // With AcceptedOnly set, the declined item is left out, while the organized item and
            // the item with no response are copied.
            pair.AcceptedOnly = true;
            SyncTwice(pair);
            Assert.Equal(new[] { "mine", "organized" }, Subjects(GoogleEvents()));
        }
    }
}
