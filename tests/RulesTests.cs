/*
 * Checks in-memory rules that syncing depends on. These are the link list that pairs Google ids
 * with Outlook entry ids, field and recurrence comparison and copying between events, matching of
 * exception lists, and the check that a sync pair's calendar and folder exist. The Google helper
 * builds an event that is never inserted. The Outlook helper saves a real appointment in the store
 * so it has an EntryID.
 */
using System;
using System.Collections.Generic;
using Google.Apis.Calendar.v3.Data;
using LibGoogleTool;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace gCalendarSync.Tests
{
    [Collection("app")]
    public class RulesTests
    {
        /// <summary>
        /// Two days ahead at 10:00, so events are timed rather than all-day.
        /// </summary>
        private readonly DateTime day = DateTime.Today.AddDays(2).AddHours(10);

        public RulesTests(AppFixture app) { }

        private Google.Eventex Google(string id, string subject = "s")
        {
            var item = GoogleTests.Timed(subject, day);
            item.Id = id;
            return new Google.Eventex(item, OutlookTests.Cal);
        }

        private Outlook.Eventex Outlook(string subject)
        {
            var appointment = (AppointmentItem)gCalendarSync.Outlook.Outlook.oApp.CreateItem(OlItemType.olAppointmentItem);
            appointment.Subject = subject;
            // Saving gives the appointment the EntryID that link entries use as the Outlook key.
            appointment.Save();
            return new Outlook.Eventex(appointment);
        }

        [Fact]
        public void LinkDataListRejectsDuplicateIdsAndRemovesBySide()
        {
            // A fresh, empty store; GetInstance also sets up oApp for the Outlook helper.
            AppFixture.ResetOutlook(null);
            gCalendarSync.Outlook.Outlook.GetInstance();
            var o1 = Outlook("1");
            var o2 = Outlook("2");
            var list = new LinkDataList();
            list.Add(Google("g1"), o1);
            // Add throws ApplicationException when either the Google id or the Outlook item is
            // already linked.
            Assert.Throws<ApplicationException>(() => list.Add(Google("g1"), o2));
            Assert.Throws<ApplicationException>(() => list.Add(Google("g2"), o1));
            list.Add(Google("g2"), o2);

            // The deep copy keeps both links while the original list is emptied.
            var copy = list.DeepCopy();
            // A newly built event with the same Google id is enough to remove its link.
            list.Remove(Google("g1"));
            Assert.Equal("g2", Assert.Single(list).GoogleId);
            list.Remove(o2);
            Assert.Empty(list);
            Assert.Equal(2, copy.Count);
            // A pair goes only when both of its ids match.
            copy.Remove(new LinkData { GoogleId = "g1", OutlookId = o2.EntryID });
            Assert.Equal(2, copy.Count);
            copy.Remove(new LinkData { GoogleId = "g1", OutlookId = o1.EntryID });
            Assert.Single(copy);
        }

        [Fact]
        public void EventsCompareAndCopyFieldsAndRules()
        {
            var a = Google("a", "a");
            var b = Google("b", "b");
            b.Location = "room";
            Assert.False(a.IsSame(b));
            // Read copies fields such as subject and location, after which IsSame holds.
            a.Read(b);
            Assert.True(a.IsSame(b));

            var series = OutlookTests.GoogleSeries("s", OutlookTests.NextMonday());
            series.Recurrence.Occurrences = 0;
            series.Recurrence.NoEndDate = true;
            Assert.False(a.IsSame(series));
            // Read also copies the recurrence, turning the single event into a series; changing
            // the interval afterwards breaks IsSame again.
            a.Read(series);
            Assert.True(a.IsRecurring);
            Assert.True(a.IsSame(series));
            a.Recurrence.Interval = 2;
            Assert.False(a.IsSame(series));
        }

        [Fact]
        public void ExceptionListsMatchByDayAndRemoveOneEntry()
        {
            var series = OutlookTests.GoogleSeries("s", OutlookTests.NextMonday());
            var other = OutlookTests.GoogleSeries("s", OutlookTests.NextMonday());
            // Two series built the same way have equal exception lists.
            Assert.True(series.Recurrence.Exceptions.IsSame(other.Recurrence.Exceptions));

            // A deleted occurrence matches on its day, whatever its time.
            var deleted = other.Recurrence.Exceptions.List[1];
            deleted.OriginalDate = deleted.OriginalDate.Date.AddHours(23);
            Assert.True(series.Recurrence.Exceptions.IsSame(other.Recurrence.Exceptions));
            // A changed occurrence is compared by its content, such as its subject.
            other.Recurrence.Exceptions.List[0].Event.Subject = "other";
            Assert.False(series.Recurrence.Exceptions.IsSame(other.Recurrence.Exceptions));

            // Remove takes an entry from another list and drops the matching deleted occurrence,
            // leaving one.
            other.Recurrence.Exceptions.Remove(series.Recurrence.Exceptions.List[1]);
            Assert.Single(other.Recurrence.Exceptions.List);
            Assert.False(series.Recurrence.Exceptions.IsSame(other.Recurrence.Exceptions));
        }

        [Fact]
        public void VerifyNeedsAnExistingCalendarAndFolder()
        {
            // A calendar with an empty summary is in the list, yet an empty label still fails
            // below.
            var calendars = new List<CalendarListEntry> { new CalendarListEntry { Summary = "work" }, new CalendarListEntry { Summary = "" } };
            AppFixture.ResetOutlook(null);
            var folders = gCalendarSync.Outlook.Outlook.GetInstance().GetCalendarFolderList();
            // Verify returns normally when both labels exist. Otherwise it throws the exception
            // type of the side whose label is missing.
            new SyncDetail { GoogleLabel = "work", OutlookLabel = @"\\Outlook\Calendar" }.Verify(calendars, folders);
            Assert.Throws<GoogleLabelNotFoundException>(() => new SyncDetail { GoogleLabel = "home", OutlookLabel = @"\\Outlook\Calendar" }.Verify(calendars, folders));
            Assert.Throws<GoogleLabelNotFoundException>(() => new SyncDetail { GoogleLabel = "", OutlookLabel = @"\\Outlook\Calendar" }.Verify(calendars, folders));
            Assert.Throws<OtulookLabelNotFoundException>(() => new SyncDetail { GoogleLabel = "work", OutlookLabel = @"\\Outlook\Other" }.Verify(calendars, folders));
        }
    }
}
