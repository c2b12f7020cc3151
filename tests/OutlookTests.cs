/*
 * Tests the Outlook side of the program through an XML store file. Store and Item build the file
 * text, and the fixture's ResetOutlook loads it. The tests check windowed event listing, the
 * calendar folder tree and folder creation, a series created from a Google event and read back
 * after the instance is cleared, and how recurrence end conditions and yearly intervals map
 * between the two sides. GoogleSeries, NextMonday and Cal are shared with the rule and sync tests.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Google.Apis.Calendar.v3.Data;
using gCalendarSync.ExtensionMethods;
using Microsoft.Office.Interop.Outlook;
using Xunit;

namespace gCalendarSync.Tests
{
    [Collection("app")]
    public class OutlookTests
    {
        public OutlookTests(AppFixture app) { }

        /// <summary>
        /// Local time without an offset, the form used in the store file's start and end
        /// attributes.
        /// </summary>
        public static string Date(DateTime d) { return d.ToString("yyyy-MM-ddTHH:mm:ss"); }

        /// <summary>A store with nested calendar folders and a calendar inside Deleted Items.</summary>
        public static string Store(string items)
        {
            // Only folders of type appointment are calendars. The one under Deleted Items must not
            // be listed, as FolderListAndFolderCreation checks. The items text goes straight into
            // the default calendar.
            return "<store><folder name='Outlook' type='mail'>"
                + "<folder name='Calendar' type='appointment' default='calendar'>" + items
                + "<folder name='Sub' type='appointment' /></folder>"
                + "<folder name='Archive' type='mail'><folder name='Old' type='appointment' /></folder>"
                + "<folder name='Deleted Items' type='mail' default='deleted'><folder name='Bin' type='appointment' /></folder>"
                + "</folder></store>";
        }

        public static string Item(string subject, DateTime start, string more = "", string inner = "")
        {
            // Text in more, such as a response attribute, goes on the item tag; inner, such as a
            // recurrence element, goes inside it. Each item lasts one hour.
            return string.Format("<item subject='{0}' start='{1}' end='{2}' {3}>{4}</item>", subject, Date(start), Date(start.AddHours(1)), more, inner);
        }

        [Fact]
        public void GetEventListKeepsTheWindowAndAcceptedOnly()
        {
            var day = DateTime.Today.AddHours(10);
            // "old" and "late" lie 200 days outside the window. The series starts 400 days back
            // but recurs weekly, so it is listed. Its mask is 1 shifted by the start's weekday,
            // matching Outlook's day flags. Its first exception is empty and the second holds a
            // moved item.
            AppFixture.ResetOutlook(Store(
                Item("single", day.AddDays(5)) + Item("old", day.AddDays(-200)) + Item("late", day.AddDays(200))
                + Item("declined", day.AddDays(6), "response='olResponseDeclined'")
                + Item("accepted", day.AddDays(7), "response='olResponseAccepted'")
                + string.Format("<item subject='allday' start='{0}' end='{1}' allDay='true' />", Date(DateTime.Today.AddDays(3)), Date(DateTime.Today.AddDays(4)))
                + Item("series", day.AddDays(-400), "", string.Format(
                    "<recurrence type='olRecursWeekly' daysOfWeek='{0}' interval='1'><exception originalDate='{1}' />"
                    + "<exception originalDate='{2}'>{3}</exception></recurrence>",
                    1 << (int)day.AddDays(-400).DayOfWeek, Date(day.AddDays(-393)), Date(day.AddDays(-386)), Item("moved", day.AddDays(-385))))));
            var outlook = Outlook.Outlook.GetInstance();
            var folder = outlook.GetDefaultFolder();

            var all = outlook.GetEventList(folder, 3, 3, false);
            // Five of the seven items are listed; "old" and "late" are left out.
            Assert.Equal(new[] { "accepted", "allday", "declined", "series", "single" }, all.Select(e => e.Subject).OrderBy(s => s));
            Assert.True(all.GetTask(all.First(e => e.Subject == "allday").EntryID).AllDayEvent);
            var series = all.First(e => e.Subject == "series");
            Assert.True(series.IsRecurring);
            // The exception with no inner item counts as deleted; the other carries the moved
            // occurrence.
            Assert.Equal(new[] { true, false }, series.Recurrence.Exceptions.List.Select(x => x.Deleted));
            Assert.Equal("moved", series.Recurrence.Exceptions.List[1].Event.Subject);

            // With acceptedOnly set, only the declined item is dropped. Items without a response
            // attribute are kept, giving 4.
            var accepted = outlook.GetEventList(folder, 3, 3, true);
            Assert.DoesNotContain(accepted, e => e.Subject == "declined");
            Assert.Equal(4, accepted.Count);
        }

        [Fact]
        public void FolderListAndFolderCreation()
        {
            AppFixture.ResetOutlook(Store(""));
            var outlook = Outlook.Outlook.GetInstance();
            // Folders are listed depth first from the store root, and Bin under Deleted Items is
            // skipped.
            Assert.Equal(new[] { @"\\Outlook\Calendar", @"\\Outlook\Calendar\Sub", @"\\Outlook\Archive\Old" },
                outlook.GetCalendarFolderList().Select(f => f.FolderPath));

            // A new folder is placed under the default calendar. Clearing the instance and looking
            // the folder up again shows it was written to the store file.
            Assert.Equal(@"\\Outlook\Calendar\New", outlook.MakeCalendarFolder("New").FolderPath);
            Outlook.Outlook.ClearInstance();
            Assert.Equal(@"\\Outlook\Calendar\New", Outlook.Outlook.GetInstance().GetCalendarFolder(@"\\Outlook\Calendar\New").FolderPath);
            Assert.Throws<LibGoogleTool.OtulookLabelNotFoundException>(() => Outlook.Outlook.GetInstance().GetCalendarFolder(@"\\Outlook\Missing"));
        }

        /// <summary>
        /// An in-memory calendar entry with id c and the UTC time zone; it gives locally built
        /// Eventex objects a calendar.
        /// </summary>
        public static CalendarListEntry Cal = new CalendarListEntry { Id = "c", Summary = "c", TimeZone = "UTC" };

        /// <summary>A weekly Google series on Mondays with one changed and one cancelled occurrence.</summary>
        public static Google.Eventex GoogleSeries(string subject, DateTime start)
        {
            // The series repeats weekly on Mondays, ten times. Callers pass NextMonday so the
            // start lies on the rule's day.
            var master = new Event
            {
                Id = "m", Summary = subject, Start = start.ToEventDateTime(), End = start.AddHours(1).ToEventDateTime(),
                Updated = DateTime.UtcNow, Recurrence = new List<string> { "RRULE:FREQ=WEEKLY;BYDAY=MO;COUNT=10" },
            };
            var result = new Google.Eventex(master, Cal);
            // The second occurrence is moved two hours later in its day, and the third is
            // cancelled with only its status and original start.
            result.Recurrence.Exceptions.Add(new Google.RecurrenceException(new Event
            {
                Summary = subject + " (moved)", Status = "confirmed", Start = start.AddDays(7).AddHours(2).ToEventDateTime(),
                End = start.AddDays(7).AddHours(3).ToEventDateTime(), OriginalStartTime = start.AddDays(7).ToEventDateTime(), Updated = DateTime.UtcNow,
            }, Cal));
            result.Recurrence.Exceptions.Add(new Google.RecurrenceException(new Event
            {
                Status = "cancelled", OriginalStartTime = start.AddDays(14).ToEventDateTime(),
            }, Cal));
            return result;
        }

        public static DateTime NextMonday()
        {
            // Starting from tomorrow keeps the result in the future at 9:00; the loop runs at most
            // six times.
            var day = DateTime.Today.AddDays(1).AddHours(9);
            while (day.DayOfWeek != DayOfWeek.Monday) day = day.AddDays(1);
            return day;
        }

        [Fact]
        public void CreatedSeriesKeepsRuleAndExceptionsAfterRestart()
        {
            AppFixture.ResetOutlook(null);
            var google = GoogleSeries("weekly", NextMonday());
            var outlook = Outlook.Outlook.GetInstance();
            // The first listed folder is the default calendar, given the order checked above. The
            // created item is disposed at once.
            Outlook.Eventex.CreateItem(google, outlook.GetCalendarFolderList()[0]).Dispose();

            // Clearing the instance makes the next one read the store file back, so the checks
            // below see only what was saved.
            Outlook.Outlook.ClearInstance();
            outlook = Outlook.Outlook.GetInstance();
            var item = Assert.Single(outlook.GetEventList(outlook.GetDefaultFolder(), 1, 1, false));
            // Equality is checked in both directions because each side has its own IsSame.
            Assert.True(item.IsSame(google));
            Assert.True(google.IsSame(item));
            Assert.Equal(OlRecurrenceType.olRecursWeekly, item.Recurrence.RecurrenceType);
            Assert.Equal(10, item.Recurrence.Occurrences);
            Assert.Equal(new[] { false, true }, item.Recurrence.Exceptions.List.Select(x => x.Deleted));
            Assert.Equal("weekly (moved)", item.Recurrence.Exceptions.List[0].Event.Subject);
        }

        [Fact]
        public void RecurrenceYearlyIntervalAndEndConditions()
        {
            AppFixture.ResetOutlook(null);
            Outlook.Outlook.GetInstance();
            // GetInstance runs first so that oApp is ready before an item is created.
            var appointment = (AppointmentItem)Outlook.Outlook.oApp.CreateItem(OlItemType.olAppointmentItem);
            appointment.Start = NextMonday();
            var outlook = new Outlook.Recurrence(appointment.GetRecurrencePattern());
            outlook.RecurrenceType = OlRecurrenceType.olRecursYearly;
            outlook.Interval = 2;
            // Outlook's yearly pattern counts its interval in months, so the wrapper writes 2
            // years as 24 and reads 2 back.
            Assert.Equal(24, outlook.item.Interval);
            Assert.Equal(2, outlook.Interval);

            // Built with no parent and no rule lines, then filled by hand to mirror the Outlook
            // pattern.
            var google = new Google.Recurrence(null, null) { RecurrenceType = OlRecurrenceType.olRecursYearly, Interval = 2, PatternStartDate = outlook.PatternStartDate, DayOfWeekMask = outlook.DayOfWeekMask, NoEndDate = true };
            Assert.True(outlook.IsSame(google));

            // A count wins over an end date.
            google.PatternEndDate = new DateTime(2030, 1, 1);
            google.Occurrences = 5;
            google.NoEndDate = false;
            // Read copies the Google pattern. With both an end date and a count set, Occurrences
            // becomes 5 and NoEndDate false.
            outlook.Read(google);
            Assert.Equal(5, outlook.Occurrences);
            Assert.False(outlook.NoEndDate);
            Assert.True(outlook.IsSame(google));
            google.Occurrences = 6;
            Assert.False(outlook.IsSame(google));

            google.PatternEndDate = new DateTime(2030, 1, 1);
            // After Read, the Outlook end date equals the Google one and the patterns compare
            // equal; a Google end date a year later makes them differ.
            outlook.Read(google);
            Assert.Equal(new DateTime(2030, 1, 1), outlook.PatternEndDate);
            Assert.True(outlook.IsSame(google));
            google.PatternEndDate = new DateTime(2031, 1, 1);
            Assert.False(outlook.IsSame(google));

            // MinValue as the end date, with NoEndDate false, makes IsSame throw
            // ApplicationException instead of returning false.
            google.PatternEndDate = DateTime.MinValue;
            Assert.Throws<ApplicationException>(() => outlook.IsSame(google));
        }
    }
}
