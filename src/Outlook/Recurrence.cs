/*
 * Wraps an Outlook RecurrencePattern COM object behind RecurrenceBase's properties, so sync code
 * can read, compare and write Outlook recurrence rules through one shape. Most setters skip zero
 * or DateTime.MinValue, so values left unset on the other side do not overwrite Outlook's. Dispose
 * releases the exceptions wrapper and then the pattern. The object must not be used after that,
 * since every property reads item.
 */
using Microsoft.Office.Interop.Outlook;
using System;
using System.Runtime.InteropServices;

namespace gCalendarSync.Outlook
{
    class Recurrence : RecurrenceBase,IDisposable
    {
        public RecurrencePattern item;

        public Recurrence(RecurrencePattern myItem)
        {
            item = myItem;
            // The pattern's exceptions are wrapped here and released again in Dispose.
            Exceptions = new RecurrenceExceptions(item.Exceptions);
        }

        public void Dispose()
        {
            if (this.Exceptions != null) ((RecurrenceExceptions)Exceptions).Dispose();
            if (item != null)
            {
                // item is set to null whether or not it was a COM object.
                if (Marshal.IsComObject(item)) Marshal.ReleaseComObject(item); item = null;
            }
        }

        public override OlRecurrenceType RecurrenceType
        {
            get
            {
                return item.RecurrenceType;
            }
            set
            {
                item.RecurrenceType = value;
            }
        }

        public override OlDaysOfWeek DayOfWeekMask
        {
            get
            {
                return item.DayOfWeekMask;
            }
            set
            {
                // A zero mask means no days were given, so Outlook's current mask is kept.
                if (value != (OlDaysOfWeek)0)
                {
                    item.DayOfWeekMask = value;
                }
            }
        }
        public override int Interval
        {
            get
            {
                // Outlook counts yearly intervals in months, so a stored 12 reads as 1 and setting
                // 2 stores 24.
                if (item.RecurrenceType == OlRecurrenceType.olRecursYearly ||
                    item.RecurrenceType == OlRecurrenceType.olRecursYearNth)
                {
                    return item.Interval / 12;
                }
                return item.Interval;
            }
            set
            {
                if (value != 0)
                {
                    if (item.RecurrenceType == OlRecurrenceType.olRecursYearly ||
                    item.RecurrenceType == OlRecurrenceType.olRecursYearNth)
                    {
                        item.Interval = value * 12;
                    }
                    else
                    {
                        item.Interval = value;
                    }
                }
            }
        }
        public override int Instance
        {
            get
            {
                return item.Instance;
            }
            set
            {
                if (value != 0)
                {
                    item.Instance = value;
                }
            }
        }
        public override int Occurrences
        {
            get
            {
                return item.Occurrences;
            }
            set
            {
                if (value != 0)
                {
                    item.Occurrences = value;
                }
            }
        }
        public override DateTime PatternStartDate
        {
            get
            {
                return item.PatternStartDate;
            }
            set
            {
                item.PatternStartDate = value;
            }
        }
        public override DateTime PatternEndDate
        {
            get
            {
                return item.PatternEndDate;
            }
            set
            {
                // MinValue means no end date was given, so the current one is kept.
                if (DateTime.MinValue != value)
                {
                    item.PatternEndDate = value;
                }
            }
        }

        public override bool NoEndDate
        {
            get
            {
                return item.NoEndDate;
            }
            set
            {
                item.NoEndDate = value;
            }
        }



        #region PublicMethod

        /// <summary>
        /// base.Read runs first, and then the end of the series is copied only when the target has
        /// one. A count of occurrences takes precedence over an end date, so a target with 5
        /// occurrences and an end date sets only Occurrences.
        /// </summary>
        public override void Read(RecurrenceBase target)
        {
            base.Read(target);

            if (target.NoEndDate == false)
            {
                if (target.Occurrences != 0)
                {
                    this.Occurrences = target.Occurrences;
                    return;
                }

                if (target.PatternEndDate != DateTime.MinValue)
                {
                    this.PatternEndDate = target.PatternEndDate;
                }
            }
        }

        /// <summary>
        /// The end condition is checked only when this pattern has an end. A target count is
        /// compared first, and otherwise the target's end date.
        /// </summary>
        public override bool IsSame(RecurrenceBase target)
        {
            bool ret = base.IsSame(target);
            if (ret == false)
            {
                return ret;
            }


            if (this.NoEndDate == false)
            {
                if (target.Occurrences != 0)
                {
                    if (this.Occurrences != target.Occurrences)
                    {
                        return false;
                    }
                }
                else if (DateTime.MinValue != target.PatternEndDate)
                {
                    if (this.PatternEndDate != target.PatternEndDate)
                    {
                        return false;
                    }
                }
                else
                {
                    // Reached when this pattern has an end but the target has neither a count nor
                    // an end date.
                    throw new ApplicationException("NoEndDate is unkown.");
                }
            }

            return true;
        }

#endregion
    }
}
