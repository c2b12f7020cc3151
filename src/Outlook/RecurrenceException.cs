/*
 * Wraps one Outlook exception of a recurring appointment as a shared recurrence exception and
 * releases the COM objects it holds when disposed.
 */
using System;
using System.Runtime.InteropServices;

namespace gCalendarSync.Outlook
{
    public class RecurrenceException : RecurrenceExceptionBase, IDisposable
    {
        Microsoft.Office.Interop.Outlook.Exception _item;
        public RecurrenceException()
            : base()
        {
        }
        public RecurrenceException(Microsoft.Office.Interop.Outlook.Exception e)
        {
            _item = e;
            this.Deleted = _item.Deleted;
            this.OriginalDate = _item.OriginalDate;
            if (!this.Deleted)
            {
                // Any failure while reading the appointment is swallowed and leaves Event null.
                // Deleted occurrences never get an Event.
                try
                {
                    if (e.AppointmentItem != null)
                    {
                        this.Event = new Eventex(e.AppointmentItem);
                    }
                }
                catch { }
            }

        }
        public void Dispose()
        {
            if (Event != null) { ((Eventex)Event).Dispose(); }

            if (_item != null)
            {
                if (Marshal.IsComObject(_item)) Marshal.ReleaseComObject(_item);
                // Clearing the field makes a second Dispose skip the release.
                _item = null;
            }
        }
        
    }
}
