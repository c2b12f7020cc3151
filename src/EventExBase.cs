/*
 * Defines the common shape of a calendar event on either side of the sync, with abstract accessors
 * that each subclass maps onto its own store. Read copies every field from another event, and for
 * a recurring event it also copies the recurrence. IsSame compares the same fields. Together they
 * let one side's event be written to, or checked against, the other side's.
 */
using System;
using LibGoogleTool;

namespace gCalendarSync
{
    public abstract class EventExBase : IEntryItem
    {
        public RecurrenceBase Recurrence { get; set; }

        public abstract string Subject { get; set; }
        public abstract string Body { get; set; }
        public abstract string Location { get; set; }
        public abstract bool AllDayEvent { get; set; }
        public abstract DateTime StartTime { get; set; }
        public abstract DateTime EndTime { get; set; }
        public abstract bool IsRecurring { get; set; }

        public abstract string EntryID { get; }
        public abstract DateTime LastModificationTime { get; }

        public abstract bool IsRecurrenceMaster { get; set; }

        public abstract void Update();
        public abstract void Delete();

        /// <summary>
        /// Order matters here. StartTime and EndTime are set before AllDayEvent because the Google
        /// setter turns the times already set into dates. The IsRecurring setter must leave a
        /// Recurrence in place before its Read is called.
        /// </summary>
        public void Read(EventExBase target)
        {
            this.Subject = target.Subject;
            this.Body = target.Body;
            this.Location = target.Location;
            this.StartTime = target.StartTime;
            this.EndTime = target.EndTime;
            this.AllDayEvent = target.AllDayEvent;
            this.IsRecurring = target.IsRecurring;
            if (IsRecurring) { this.Recurrence.Read(target.Recurrence); }
        }
        public bool IsSame(EventExBase target)
        {
            if (this.Subject == target.Subject &&
                this.Body == target.Body &&
                this.Location == target.Location &&
                this.AllDayEvent == target.AllDayEvent &&
                this.StartTime == target.StartTime &&
                this.EndTime == target.EndTime &&
                this.IsRecurring == target.IsRecurring)
            {
                if (IsRecurring)
                {
                    if (this.Recurrence.IsSame(target.Recurrence))
                    {
                        return true;
                    }
                }
                else
                {
                    return true;
                }
            }
            return false;
        }
    }
}
