using System;
using System.Globalization;

namespace LibGoogleTool
{
    public static class Rfc3339DateTime
    {
        /// <summary>
        /// "2014-03-05T09:30:00.000Z" for a UTC time, else with the local offset.
        /// </summary>
        public static string ToString(DateTime dateTime)
        {
            return dateTime.ToString(dateTime.Kind == DateTimeKind.Utc ? "yyyy-MM-dd'T'HH:mm:ss.fff'Z'" : "yyyy-MM-dd'T'HH:mm:ss.fffzzz",
                CultureInfo.InvariantCulture);
        }
    }
}
