/*
 * Wraps a Google Calendar API Event and the calendar that holds it, mapping the shared event
 * fields onto the Event's own fields. The setters change only the in-memory Event until Update
 * writes it. Update rebuilds the RRULE line, deletes the stored overrides of an existing series
 * and inserts or updates the event. It then writes each recurrence exception again as a child
 * event through a new wrapper's own Update. CreateItem chains Read and Update to copy an Outlook
 * event into a new Google event.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Reflection;
using Google.Apis.Calendar.v3.Data;
using gCalendarSync;
using gCalendarSync.ExtensionMethods;

namespace gCalendarSync.Google
{
    public class Eventex : EventExBase
    {

        Event item;
        CalendarListEntry cal;
        bool isRecurring;
        bool isRecurrenceMaster;

        /// <summary>
        /// Whether the event repeats is taken from the presence of recurrence lines, and setting
        /// IsRecurring also builds the Recurrence wrapper from those lines.
        /// </summary>
        public Eventex(Event myItem, CalendarListEntry myCal)
        {
            item = myItem;
            cal = myCal;
            
            if (item.Recurrence != null )
            {
                this.IsRecurring = true;
            }
            else
            {
                this.IsRecurring = false;
            }
            
            
        }
     
        public override string Subject
        {
            get
            {
                return item.Summary;
            }
            set
            {
                item.Summary = value;
            }
        }
        public override string Body
        {
            get
            {
                return item.Description;
            }
            set
            {
                item.Description = value;
            }
        }
        public override string Location
        {
            get
            {
                return item.Location;
            }
            set
            {
                item.Location = value;
            }
        }
        public override bool AllDayEvent
        {
            get
            {
                // An all-day event stores only a date in Start.Date, so a non-null date marks it
                // as all-day.
                if (item.Start.Date != null) { return true; } else { return false; }
            }
            set
            {
                // Only turning the flag on changes anything. The local date of the timed start and
                // end, formatted yyyy-MM-dd, replaces each time, and the time is cleared. This
                // reads Start.DateTime.Value, so the times must be set first.
                if (value)
                {
                    item.Start.Date = item.Start.DateTime.Value.ToLocalTime().ToString("yyyy-MM-dd");
                    item.End.Date = item.End.DateTime.Value.ToLocalTime().ToString("yyyy-MM-dd");
                    item.Start.DateTime = null;
                    item.End.DateTime = null;
                    
                }
            }
        }
        public override DateTime StartTime
        {
            get
            {
                return item.Start.ToDateTime();
            }
            set
            {
                item.Start = getEventDateTime(value);
            }
        }
        public override DateTime EndTime
        {
            get
            {
                return item.End.ToDateTime();
            }
            set
            {
                item.End = getEventDateTime(value);
            }
        }
        private EventDateTime getEventDateTime(DateTime value)
        {
            // Times are sent in UTC with the calendar's time zone attached, so 09:00 local on a
            // machine at UTC+9 is stored as 00:00 UTC.
            return new EventDateTime() { TimeZone = cal.TimeZone, DateTime = value.ToUniversalTime() };
        }
        public override bool IsRecurring
        {
            get
            {
                return isRecurring;
            }
            set
            {
                // True replaces Recurrence with one built from the Event's current recurrence
                // lines, and false sets it to null. Read and Update depend on it being present
                // while the flag is true.
                if (value)
                {
                    this.Recurrence = new Recurrence(this, item.Recurrence);
                }
                else
                {
                    this.Recurrence = null;
                }
                isRecurring = value;
            }

        }
        
        /// <summary>
        /// Set false for an occurrence override, which is never the first event of its series.
        /// </summary>
        public override bool IsRecurrenceMaster
        {
            get
            {
                return isRecurrenceMaster;
            }
            set
            {
                isRecurrenceMaster = value;
            }
        }

        public override string EntryID
        {
            get { return item.Id; }
        }
        public override DateTime LastModificationTime
        {
            get
            {
                // For a series, the newest change to a kept exception counts too. If the event was
                // updated at 10:00 and an exception at 11:00, 11:00 is returned. Deleted
                // exceptions are left out.
                if (IsRecurring)
                {
                    var alist = Recurrence.Exceptions.List.Where(a => (!a.Deleted));
                    if (alist.Count() > 0)
                    {
                        var maxdate = alist.Max(a => a.Event.LastModificationTime);
                        if (maxdate > item.Updated.Value.ToLocalTime())
                        {
                            return maxdate;
                        }
                    }
                }

                return item.Updated.Value.ToLocalTime();
            }
        }

        public override void Update()
        {
            // An event without an Id has never been stored, so it is inserted rather than updated.
            bool isNewItem = true;
            if (this.EntryID != null)
            {
                isNewItem = false;
            }

            //** Delete exception list
            if (IsRecurring)
            {
                if (item.Recurrence == null) { item.Recurrence = new List<string>(); }
                string line = ((Recurrence)this.Recurrence).GetString();
                bool found = true;
                // Every RRULE line is removed before the current rule is appended, leaving one.
                // The scan restarts after each removal because the list cannot change while
                // foreach walks it. Other recurrence lines stay.
                while (found)
                {
                    found = false;
                    foreach (var a in item.Recurrence)
                    {
                        if (a.StartsWith("RRULE:"))
                        {
                            item.Recurrence.Remove(a);
                            found = true;
                            break;
                        }
                    }
                }
                item.Recurrence.Add(line);

                // Every stored occurrence override of an existing event, on every page of the
                // list, is deleted so the exceptions below can be written again from scratch; a
                // new event has none, so no list is read for it.
                var list = isNewItem ? Enumerable.Empty<Event>() : Google.ExecuteAllPages(Google.Service.Events.List(cal.Id)).Items.Where(a => (a.RecurringEventId == this.EntryID));
                foreach (var a in list)
                {
                    Google.Service.Events.Delete(cal.Id, a.Id).Execute();
                }
            }

            try
            {
                if (isNewItem)
                {
                    // The Event returned by the insert replaces the local one, so item.Id then
                    // holds the new Id that the exceptions below link to.
                    item = Google.Service.Events.Insert(item, cal.Id).Execute();
                }
                else
                {
                    Google.Service.Events.Update(item, cal.Id, this.EntryID).Execute();
                }
            }
            catch (Exception ex)
            {
                // A failed save is logged. For the event itself it is also thrown on, so no
                // exception is written without its parent and the caller sees the failure; a
                // failed occurrence override is only logged.
                logger.Error(string.Format("Update fail Google item {0}", this.Subject), ex);
                if (item.RecurringEventId == null) throw;
            }

            if (IsRecurring)
            {
                foreach (var e in this.Recurrence.Exceptions.List)
                {
                    // Each exception becomes a new child Event tied to the series by
                    // RecurringEventId. It starts with no Id, so its own Update inserts it.
                    Event myItem = new Event();
                    myItem.RecurringEventId = item.Id;
                    
                    Eventex target = new Eventex(myItem, cal);
                    // OriginalStartTime ties the override to the occurrence it replaces; it is a
                    // date only for an all-day series.
                    myItem.OriginalStartTime = this.AllDayEvent ? e.OriginalDate.ToEventDateTime() : getEventDateTime(e.OriginalDate);
                    if (e.Deleted)
                    {
                        // A deleted occurrence is written as a cancelled override, with Start and
                        // End filled from the current time and 30 minutes later.
                        myItem.Status = "cancelled";
                        myItem.Start = System.DateTime.Now.ToEventDateTime();
                        myItem.End = System.DateTime.Now.AddMinutes(30).ToEventDateTime();
                    }
                    else
                    {
                        myItem.Status = "confirmed";
                        target.Read(e.Event);
                    }

                    target.Update();
                }
            }
        }
        public override void Delete()
        {
            Google.Service.Events.Delete(cal.Id, this.EntryID).Execute();
        }
        /// <summary>
        /// A blank Event is filled by Read and, having no Id yet, inserted by Update; the returned
        /// wrapper then holds the new Id.
        /// </summary>
        static public Eventex CreateItem(gCalendarSync.Outlook.Eventex target, CalendarListEntry cal)
        {
            Event item = new Event();
            Eventex myItem = new Eventex(item, cal);
            myItem.Read(target);
            myItem.Update();
            return myItem;
        }

        string parseString(DateTime target)
        {
            // The zero DateTime yields null. Any other value becomes an RFC 3339 string in UTC.
            if (target == new DateTime(0))
            {
                return null;
            }
            return LibGoogleTool.Rfc3339DateTime.ToString(target.ToUniversalTime());
        }

        #region logger
        static readonly log4net.ILog logger = log4net.LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);
        #endregion
    }

}
