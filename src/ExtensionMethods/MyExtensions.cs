/*
 * Converts between Google Calendar's EventDateTime and DateTime. A DateTime at exactly midnight is
 * treated as an all-day date and any other time as a timed instant, so all-day and timed events
 * both round-trip through the two calls.
 */
using System;
using Google.Apis.Calendar.v3.Data;

namespace gCalendarSync.ExtensionMethods
{
    //ExtensionMethodのクラスは、staticでなければならず、クラス名は、XXXExtensionsのように作るのがカンヴェンション
    public static class MyExtensions
    {
        public static DateTime ToDateTime(this EventDateTime dt)
        {
            if (dt.DateTime != null)
            {
                return ((DateTime)dt.DateTime).ToLocalTime();
            }
            else
            {
                if (dt.Date != null)
                {
                    // All-day events carry only a "yyyy-MM-dd" string, which parses to midnight
                    // with an unspecified Kind.
                    return DateTime.Parse(dt.Date);
                }
                throw new ApplicationException(string.Format("dt.DateTime is null {0}", dt.ToString()));
            }
        }

        public static EventDateTime ToEventDateTime(this System.DateTime dt)
        {
            var eventDt = new EventDateTime();
            // Milliseconds are not checked, so 00:00:00.500 still becomes an all-day date.
            if (dt.Hour == 0 && 
                dt.Minute == 0 && 
                dt.Second == 0 )
            {
                eventDt.Date = dt.ToString("yyyy-MM-dd");
            }
            else
            {
                eventDt.DateTime = dt.ToUniversalTime();
            }

            return eventDt;
        }
    }
}
