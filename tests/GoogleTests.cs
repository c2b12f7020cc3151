/*
 * Tests the Google side of the program against the local calendar server. It covers sign-in,
 * calendar lookups, paged event listing inside a time window with recurrence exceptions attached
 * to their series, series updates, RRULE parsing and writing, and date conversions. Insert and
 * Timed are shared helpers that the rule and sync tests also use to put events straight into a
 * calendar through the API service.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Apis.Calendar.v3.Data;
using gCalendarSync.ExtensionMethods;
using LibGoogleTool;
using Xunit;
using Interop = Microsoft.Office.Interop.Outlook;

namespace gCalendarSync.Tests
{
    [Collection("app")]
    public class GoogleTests
    {
        /// <summary>
        /// The fixture parameter is unused; taking it makes xUnit build the shared environment
        /// before these tests run.
        /// </summary>
        public GoogleTests(AppFixture app) { }

        public static Event Insert(CalendarListEntry cal, Event item)
        {
            return Google.Google.Service.Events.Insert(item, cal.Id).Execute();
        }

        public static Event Timed(string subject, DateTime start)
        {
            // Each event lasts one hour. Callers use a time such as 10:00, because a midnight
            // start converts to an all-day date (see EventDateTimesConvertAllDayAndTimed).
            return new Event { Summary = subject, Start = start.ToEventDateTime(), End = start.AddHours(1).ToEventDateTime() };
        }

        [Fact]
        public void SignInAndCalendarLookups()
        {
            var google = Google.Google.GetInstance();
            Assert.NotNull(Google.Google.Service);
            Assert.Equal("user@example.com", Properties.Settings.Default.GoogleAccountName);
            // The default calendar's id is the signed-in account name.
            Assert.Equal("user@example.com", google.GetDefaultCalendar().Id);

            // Looking up a label throws until MakeCalendarLabel creates it; after that, both the
            // lookup and the calendar list return the new id.
            Assert.Throws<GoogleLabelNotFoundException>(() => google.GetCalendarId("Lookups"));
            var made = google.MakeCalendarLabel("Lookups");
            Assert.Equal(made.Id, google.GetCalendarId("Lookups").Id);
            Assert.Contains(google.GetCalendarList(), c => c.Id == made.Id);
        }

        [Fact]
        public void GetEventListPagesKeepsTheWindowAndAttachesExceptions()
        {
            var google = Google.Google.GetInstance();
            var cal = google.MakeCalendarLabel("Paging");
            var day = DateTime.Today.AddHours(10);
            for (int i = 0; i < 24; i++) Insert(cal, Timed("e" + i, day.AddDays(i)));
            // The series ends the first page of 25, its exceptions begin the second.
            var master = Timed("series", day.AddDays(-400));
            master.Recurrence = new List<string> { "RRULE:FREQ=DAILY" };
            master = Insert(cal, master);
            var changed = Timed("changed", day.AddDays(-399).AddHours(1));
            changed.RecurringEventId = master.Id;
            changed.OriginalStartTime = day.AddDays(-399).ToEventDateTime();
            Insert(cal, changed);
            // A cancelled occurrence carries only its series id, status and original start. In the
            // list it shows up as a deleted exception of its series.
            Insert(cal, new Event { RecurringEventId = master.Id, Status = "cancelled", OriginalStartTime = day.AddDays(-398).ToEventDateTime(),
                Start = day.ToEventDateTime(), End = day.ToEventDateTime() });
            for (int i = 24; i < 30; i++) Insert(cal, Timed("e" + i, day.AddDays(i)));
            Insert(cal, Timed("late", day.AddDays(200)));

            // The expected 31 items are 24 + 6 single events + the series. The two overrides are
            // folded into the series even though they arrive on the next page, and "late", 200
            // days ahead, falls outside the window.
            var list = google.GetEventList(cal, 3, 3);
            Assert.Equal(31, list.Count);
            Assert.DoesNotContain(list, e => e.Subject == "late" || e.Subject == "changed");
            var series = list.First(e => e.Subject == "series");
            // Exceptions keep insertion order: the changed occurrence comes first (not deleted),
            // then the cancelled one.
            Assert.Equal(new[] { false, true }, series.Recurrence.Exceptions.List.Select(x => x.Deleted));
            Assert.Equal("changed", series.Recurrence.Exceptions.List[0].Event.Subject);
            // OriginalDate is the occurrence's original start, not its moved start one hour later.
            Assert.Equal(day.AddDays(-399), series.Recurrence.Exceptions.List[0].OriginalDate);
        }

        [Fact]
        public void UpdatingASeriesRewritesItsOverridesOnEveryPageAndThrowsARefusedSave()
        {
            var google = Google.Google.GetInstance();
            var cal = google.MakeCalendarLabel("Overrides");
            var day = DateTime.Today.AddHours(10);
            // 250 events fill the first page of a list; the series and its override come after them.
            for (int i = 0; i < 250; i++) Insert(cal, Timed("e" + i, day.AddDays(i % 60)));
            var master = Timed("series", day);
            master.Recurrence = new List<string> { "RRULE:FREQ=DAILY" };
            master = Insert(cal, master);
            var changed = Timed("changed", day.AddDays(1).AddHours(1));
            changed.RecurringEventId = master.Id;
            changed.OriginalStartTime = day.AddDays(1).ToEventDateTime();
            Insert(cal, changed);

            var series = google.GetEventList(cal, 3, 3).Single(e => e.Subject == "series");
            series.Subject = "renamed";
            // Renaming the master must leave the override's own summary unchanged. The check asks
            // for up to 1000 items so the override is found whatever page it lies on.
            series.Update();
            var request = Google.Google.Service.Events.List(cal.Id);
            request.MaxResults = 1000;
            Assert.Equal("changed", request.Execute().Items.Single(e => e.RecurringEventId == master.Id).Summary);

            Google.Google.Service.Events.Delete(cal.Id, master.Id).Execute();
            // Once the master is deleted on the server, Update throws GoogleApiException instead
            // of succeeding, and no override of the series remains.
            Assert.Throws<global::Google.GoogleApiException>(() => series.Update());
            Assert.DoesNotContain(request.Execute().Items, e => e.RecurringEventId == master.Id);
        }

        private static Google.Recurrence Parse(string rule)
        {
            // The parent's start date becomes PatternStartDate, as checked below.
            var parent = new Google.Eventex(Timed("r", new DateTime(2026, 3, 2, 9, 0, 0)), OutlookTests.Cal);
            // The EXDATE line comes first, so parsing must pick the RRULE line out of others.
            // GetString writes back only the rule, as the round trip expects.
            return new Google.Recurrence(parent, new List<string> { "EXDATE:20260309", rule });
        }

        [Fact]
        public void RecurrenceRulesParseAndWriteBack()
        {
            foreach (var rule in new[] { "RRULE:FREQ=DAILY;INTERVAL=2;COUNT=5", "RRULE:FREQ=WEEKLY;BYDAY=MO,WE", "RRULE:FREQ=MONTHLY;BYDAY=2TU",
                "RRULE:FREQ=MONTHLY;BYDAY=-1FR", "RRULE:FREQ=YEARLY;UNTIL=20301231" })
            {
                Assert.Equal(rule, Parse(rule).GetString());
            }
            // BYDAY=-1FR maps to the month-Nth type with Instance -1 and the Friday mask. COUNT=4
            // sets Occurrences and clears NoEndDate.
            var r = Parse("RRULE:FREQ=MONTHLY;BYDAY=-1FR;INTERVAL=3;COUNT=4");
            Assert.Equal(Interop.OlRecurrenceType.olRecursMonthNth, r.RecurrenceType);
            Assert.Equal(Interop.OlDaysOfWeek.olFriday, r.DayOfWeekMask);
            Assert.Equal(-1, r.Instance);
            Assert.Equal(3, r.Interval);
            Assert.Equal(4, r.Occurrences);
            Assert.False(r.NoEndDate);
            Assert.Equal(new DateTime(2026, 3, 2), r.PatternStartDate);
            // An UNTIL given with a UTC time is read as UTC and converted to local time.
            // Occurrences stays 0 when there is no COUNT.
            r = Parse("RRULE:FREQ=YEARLY;UNTIL=20301231T000000Z");
            Assert.Equal(Interop.OlRecurrenceType.olRecursYearly, r.RecurrenceType);
            Assert.Equal(0, r.Occurrences);
            Assert.Equal(new DateTime(2030, 12, 31, 0, 0, 0, DateTimeKind.Utc).ToLocalTime(), r.PatternEndDate);
            Assert.True(Parse("RRULE:FREQ=DAILY").NoEndDate);

            // An unsupported frequency or an unknown day code throws ApplicationException.
            Assert.Throws<ApplicationException>(() => Parse("RRULE:FREQ=HOURLY"));
            Assert.Throws<ApplicationException>(() => Parse("RRULE:FREQ=WEEKLY;BYDAY=XX"));
        }

        [Fact]
        public void ICalDatesParse()
        {
            // A trailing Z is kept for UTC, a date alone becomes midnight, and text matching none
            // of the forms yields the maximum date text instead of throwing.
            Assert.Equal("2014-03-05T09:30:00Z", ICalParser.ParseDateTime("20140305T093000Z"));
            Assert.Equal("2014-03-05T09:30:00", ICalParser.ParseDateTime("20140305T093000"));
            Assert.Equal("2014-03-05T00:00:00", ICalParser.ParseDateTime("20140305"));
            Assert.Equal("9999-12-31T23:59:59", ICalParser.ParseDateTime("2014"));
        }

        [Fact]
        public void EventDateTimesConvertAllDayAndTimed()
        {
            var midnight = new DateTime(2026, 5, 1);
            // A midnight value becomes an all-day Date with no DateTime. Any other time is stored
            // in UTC and reads back as the same local value. An EventDateTime with neither field
            // throws on conversion.
            Assert.Equal("2026-05-01", midnight.ToEventDateTime().Date);
            Assert.Null(midnight.ToEventDateTime().DateTime);
            var timed = new DateTime(2026, 5, 1, 10, 30, 0, DateTimeKind.Local);
            Assert.Equal(timed.ToUniversalTime(), timed.ToEventDateTime().DateTime);
            Assert.Equal(timed, timed.ToEventDateTime().ToDateTime());
            Assert.Equal(midnight, midnight.ToEventDateTime().ToDateTime());
            Assert.Throws<ApplicationException>(() => new EventDateTime().ToDateTime());
        }
    }
}
