/*
 * Google-side list of recurrence exceptions, adding no behavior to the base list.
 */
using Google.Apis.Calendar.v3.Data;
using gCalendarSync.ExtensionMethods;

namespace gCalendarSync.Google
{
    public class RecurrenceExceptions : RecurrenceExceptionsBase
    {
        public RecurrenceExceptions()
            : base()
        {
        }
    
        
    }
}
