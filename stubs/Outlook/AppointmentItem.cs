// Stand-in for Outlook's object model: appointments, their recurrence pattern and its
// exceptions, behaving as Outlook does where src/ relies on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    public class AppointmentItem
    {
        internal readonly Store store;
        private MAPIFolder parent;
        internal RecurrencePattern pattern;
        /// <summary>The series an occurrence or exception belongs to.</summary>
        internal RecurrencePattern owner;
        internal DateTime originalDate;

        internal AppointmentItem(Store store, MAPIFolder parent)
        {
            this.store = store;
            this.parent = parent;
        }

        public string EntryID { get; internal set; }
        /// <summary>
        /// Changing a property does not clear this flag here, while in Outlook it reads false as
        /// long as the item has unsaved changes.
        /// </summary>
        public bool Saved { get; internal set; }
        public DateTime LastModificationTime { get; internal set; }
        public string Subject { get; set; }
        public string Body { get; set; }
        public string Location { get; set; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool AllDayEvent { get; set; }
        public bool ReminderSet { get; set; }
        public OlResponseStatus ResponseStatus { get; set; }
        public object Parent { get { return parent; } }

        public OlRecurrenceState RecurrenceState
        {
            get
            {
                if (owner != null) return owner.exceptions.Any(e => e.AppointmentItem == this)
                    ? OlRecurrenceState.olApptException : OlRecurrenceState.olApptOccurrence;
                return pattern != null ? OlRecurrenceState.olApptMaster : OlRecurrenceState.olApptNotRecurring;
            }
        }

        public bool IsRecurring { get { return RecurrenceState != OlRecurrenceState.olApptNotRecurring; } }

        /// <summary>Makes a single item a series: weekly on its start day, every week, no end.</summary>
        public RecurrencePattern GetRecurrencePattern()
        {
            if (pattern == null)
            {
                pattern = new RecurrencePattern(this)
                {
                    RecurrenceType = OlRecurrenceType.olRecursWeekly,
                    DayOfWeekMask = (OlDaysOfWeek)(1 << (int)Start.DayOfWeek),
                    Interval = 1,
                    PatternStartDate = Start.Date,
                    NoEndDate = true,
                };
            }
            return pattern;
        }

        public void ClearRecurrencePattern()
        {
            pattern = null;
        }

        /// <summary>
        /// Stores the item; an occurrence is stored as a changed exception of its series.
        /// </summary>
        public void Save()
        {
            LastModificationTime = DateTime.Now;
            if (owner != null)
            {
                RecordException(false);
            }
            else if (EntryID == null)
            {
                EntryID = Guid.NewGuid().ToString("N").ToUpperInvariant();
                parent.items.Add(this);
            }
            Saved = true;
            store.Save();
        }

        /// <summary>Removes the item; an occurrence is recorded as a deleted exception.</summary>
        public void Delete()
        {
            if (owner != null)
            {
                RecordException(true);
            }
            else
            {
                // The item is dropped from the store here, where Outlook moves a deleted item to
                // Deleted Items.
                parent.items.Remove(this);
            }
            store.Save();
        }

        /// <summary>Records this occurrence as a changed or a deleted exception of its series.</summary>
        private void RecordException(bool deleted)
        {
            owner.exceptions.RemoveAll(e => e.OriginalDate == originalDate);
            owner.exceptions.Add(new Exception(originalDate, deleted, deleted ? null : this));
        }

        public AppointmentItem Move(MAPIFolder folder)
        {
            parent.items.Remove(this);
            folder.items.Add(this);
            parent = folder;
            store.Save();
            return this;
        }
    }

    public class RecurrencePattern
    {
        internal readonly AppointmentItem master;
        internal readonly List<Exception> exceptions = new List<Exception>();
        private int occurrences;
        private DateTime patternEndDate;

        internal RecurrencePattern(AppointmentItem master) { this.master = master; }

        public OlRecurrenceType RecurrenceType { get; set; }
        public OlDaysOfWeek DayOfWeekMask { get; set; }
        /// <summary>In months for yearly patterns, as Outlook keeps it.</summary>
        public int Interval { get; set; }
        public int Instance { get; set; }
        public DateTime PatternStartDate { get; set; }
        public bool NoEndDate { get; set; }

        /// <summary>Setting a count also sets the end date to the last occurrence's day, as Outlook does.</summary>
        public int Occurrences
        {
            get { return occurrences; }
            set
            {
                occurrences = value;
                NoEndDate = false;
                var day = PatternStartDate.Date;
                for (int found = 0; value > 0 && day.Year < 9000; day = day.AddDays(1))
                {
                    if (Occurs(day) && ++found == value) break;
                }
                patternEndDate = day;
            }
        }

        /// <summary>Whether the pattern has an occurrence on that day.</summary>
        private bool Occurs(DateTime day)
        {
            var start = PatternStartDate.Date;
            var interval = Math.Max(Interval, 1);
            var months = (day.Year - start.Year) * 12 + day.Month - start.Month;
            var onDay = (DayOfWeekMask & (OlDaysOfWeek)(1 << (int)day.DayOfWeek)) != 0;
            var nth = Instance < 0 || Instance == 5 ? day.AddDays(7).Month != day.Month : (day.Day - 1) / 7 + 1 == Instance;
            switch (RecurrenceType)
            {
                case OlRecurrenceType.olRecursDaily:
                    return (day - start).Days % interval == 0;
                case OlRecurrenceType.olRecursWeekly:
                    return ((day - start).Days + (int)start.DayOfWeek) / 7 % interval == 0 && onDay;
                case OlRecurrenceType.olRecursMonthly:
                case OlRecurrenceType.olRecursYearly:
                    // A pattern on day 29 to 31 has no occurrence in months that lack that day
                    // here, while Outlook puts those occurrences on the month's last day.
                    return months % interval == 0 && day.Day == start.Day;
                default:
                    return months % interval == 0 && onDay && nth;
            }
        }

        public DateTime PatternEndDate
        {
            get { return patternEndDate; }
            set { patternEndDate = value; NoEndDate = false; }
        }

        public Exceptions Exceptions { get { return new Exceptions(exceptions); } }

        /// <summary>
        /// The occurrence on that day, at the series' time of day; a changed one comes back as
        /// its exception's appointment.
        /// </summary>
        public AppointmentItem GetOccurrence(DateTime startDate)
        {
            // Any date yields an occurrence here, even one the pattern skips or whose occurrence
            // was deleted, where Outlook raises an error when the series has none that day.
            var start = startDate.Date + master.Start.TimeOfDay;
            var changed = exceptions.FirstOrDefault(e => e.OriginalDate.Date == start.Date && !e.Deleted);
            if (changed != null) return changed.AppointmentItem;
            return new AppointmentItem(master.store, master.Parent as MAPIFolder)
            {
                owner = this,
                originalDate = start,
                EntryID = master.EntryID,
                Saved = true,
                Subject = master.Subject,
                Body = master.Body,
                Location = master.Location,
                AllDayEvent = master.AllDayEvent,
                Start = start,
                End = start + (master.End - master.Start),
                ResponseStatus = master.ResponseStatus,
                LastModificationTime = master.LastModificationTime,
            };
        }
    }

    public class Exceptions : IEnumerable
    {
        private readonly List<Exception> list;
        internal Exceptions(List<Exception> list) { this.list = list.ToList(); }
        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }

    public class Exception
    {
        internal Exception(DateTime originalDate, bool deleted, AppointmentItem item)
        {
            OriginalDate = originalDate;
            Deleted = deleted;
            AppointmentItem = item;
        }

        public DateTime OriginalDate { get; private set; }
        public bool Deleted { get; private set; }
        /// <summary>The changed occurrence; none for a deleted one.</summary>
        public AppointmentItem AppointmentItem { get; private set; }
    }
}
