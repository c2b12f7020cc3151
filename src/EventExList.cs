/*
 * List of events that looks one up by EntryID; the first match wins and a miss returns null.
 */
using System.Collections.Generic;
using LibGoogleTool;
using System.Linq;

namespace gCalendarSync
{
    public class EventExList : List<EventExBase>
    {
        public EventExBase GetTask(string entryId)
        {
            return (from EventExBase a in this where a.EntryID == entryId select a).FirstOrDefault();
        }
    }
}
