/*
 * Wraps an Outlook recurrence exception collection as the shared RecurrenceExceptionsBase list,
 * adding one RecurrenceException per entry. A null collection gives an empty list. Dispose
 * releases each wrapped entry first and then the collection's own COM object.
 */
using LibGoogleTool;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Linq;
using System.Runtime.InteropServices;
using Interop = Microsoft.Office.Interop.Outlook;

namespace gCalendarSync.Outlook
{
    public class RecurrenceExceptions : RecurrenceExceptionsBase, IDisposable
    {
        private Interop.Exceptions _item = null;

        public RecurrenceExceptions(Interop.Exceptions item)
        {
            this._item = item;
            if (item != null)
            {
                foreach (Interop.Exception exception in item)
                {
                    base.Add(new RecurrenceException(exception));
                }
            }
        }

        public void Dispose()
        {
            // The wrapped exceptions go first. Releasing sets the field to null, so a second
            // Dispose does nothing.
            foreach (var exception in this.List.OfType<RecurrenceException>()) exception.Dispose();
            if (this._item != null)
            {
                if (Marshal.IsComObject(this._item)) Marshal.ReleaseComObject(this._item);
                this._item = null;
            }
        }
    }
}
