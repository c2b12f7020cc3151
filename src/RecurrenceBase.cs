/*
 * Defines the recurrence pattern shared by the Google and Outlook sides as abstract properties
 * that each side maps to its own data, with Read and IsSame working only through those properties.
 * Read copies every field except the end condition (Occurrences, PatternEndDate, NoEndDate), which
 * subclasses handle themselves. IsSame compares the same fields plus NoEndDate. Both methods call
 * into this object's Exceptions with the target's collection, so Exceptions must be set first.
 */
using Microsoft.Office.Interop.Outlook;
using System;
using Interop = Microsoft.Office.Interop.Outlook;

namespace gCalendarSync
{
#pragma warning disable 0436
    public abstract class RecurrenceBase
    {
        public abstract OlRecurrenceType RecurrenceType { get; set; }
        public abstract OlDaysOfWeek DayOfWeekMask { get; set; }
        public abstract int Interval { get; set; }
        public abstract int Instance { get; set; }
        public abstract int Occurrences { get; set; }
        public abstract DateTime PatternStartDate { get; set; }
        public abstract DateTime PatternEndDate { get; set; }
        public abstract bool NoEndDate { get; set; }

        public RecurrenceExceptionsBase Exceptions { get; set; }

        public virtual void Read(RecurrenceBase target)
        {
            this.RecurrenceType = target.RecurrenceType;
            this.DayOfWeekMask = target.DayOfWeekMask;
            this.Interval = target.Interval;
            this.Instance = target.Instance;
            this.PatternStartDate = target.PatternStartDate;
            this.Exceptions.Read(target.Exceptions);
        }

        public virtual bool IsSame(RecurrenceBase target)
        {
            // The end count and end date are not compared here; a subclass adds them after
            // checking this result.
            if ((this.RecurrenceType == target.RecurrenceType) && (this.DayOfWeekMask == target.DayOfWeekMask)
                && (this.Interval == target.Interval) && (this.Instance == target.Instance)
                && (this.PatternStartDate == target.PatternStartDate) && (this.NoEndDate == target.NoEndDate)
                && this.Exceptions.IsSame(target.Exceptions))
            {
                return true;
            }
            return false;
        }
    }
}
