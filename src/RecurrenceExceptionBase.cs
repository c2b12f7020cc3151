/*
 * Holds one exception of a recurring event: whether the occurrence was removed, its original date
 * and, if it was kept, the changed event. Read copies another exception and IsSame compares two.
 */
using System;


namespace gCalendarSync
{
    public class RecurrenceExceptionBase
    {
        public bool Deleted{get;set;}
        public DateTime OriginalDate { get; set; }
        public EventExBase Event { get; set; }

        public void Read(RecurrenceExceptionBase target)
        {
            this.Deleted = target.Deleted;
            this.OriginalDate = target.OriginalDate;
            // The Event object is shared with the source, not copied.
            this.Event = target.Event;
        }
        public virtual bool IsSame(RecurrenceExceptionBase target)
        {
            // Only the calendar date of OriginalDate counts, so 09:00 and 14:00 on the same day
            // match.
            if (this.Deleted == target.Deleted &&
                 OriginalDate.Year == target.OriginalDate.Year &&
                 OriginalDate.Month == target.OriginalDate.Month &&
                 OriginalDate.Day == target.OriginalDate.Day)
            {
                if (this.Deleted)
                {
                    // if deleted, do not need compare event
                    return true;
                }
                else
                {
                    // do compare event
                    return this.Event.IsSame(target.Event);
                }
            }
            else
            {
                return false;
            }
        }
    }

}
