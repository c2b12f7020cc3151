/*
 * Converts iCal date or date-time strings into ISO-style "yyyy-MM-ddTHH:mm:ss" text. ParseDateTime
 * handles full date-time values and hands anything shorter or malformed to ParseDate. ParseDate
 * keeps only the date and uses a midnight time. Both keep a trailing "Z".
 */
using System;

namespace gCalendarSync
{
    // http://tools.ietf.org/html/rfc5545

    class ICalParser
    {
        /// <summary>
        /// Parses the date time.
        /// </summary>
        /// <param name="icalDate">The ical date.</param>
        public static String ParseDateTime(String icalDate)
        {
            try
            {
                // A full value "yyyyMMddTHHmmss" is 15 characters, so shorter input can only be a
                // date.
                if (icalDate.Length >= 15)
                {
                    // Index 8 holds the iCal 'T' separator and is skipped, so "yyyyMMddTHHmmss"
                    // becomes "yyyy-MM-ddTHH:mm:ss".
                    String s = icalDate.Substring(0, 4) + '-' + icalDate.Substring(4, 2) + '-' + icalDate.Substring(6, 2)
                              + 'T' +
                              icalDate.Substring(9, 2) + ':' +
                              icalDate.Substring(11, 2) + ':' +
                              icalDate.Substring(13, 2);

                    if (icalDate.EndsWith("Z"))
                    {
                        s += "Z";
                    }
                    return s;
                }
                else
                {
                    return ParseDate(icalDate);
                }
            }
            catch (Exception)
            {
                // Any substring failure retries as a date-only value. A null input also lands
                // here.
                return ParseDate(icalDate);
            }
        }

        /// <summary>
        /// Parses the date.
        /// </summary>
        /// <param name="icalDate">The ical date.</param>
        public static String ParseDate(String icalDate)
        {
            try
            {
                // Only the first 8 characters are read, so any time part is dropped and midnight
                // is used.
                String s = icalDate.Substring(0, 4) + '-' + icalDate.Substring(4, 2) + '-' + icalDate.Substring(6, 2)
                          + "T00:00:00";
                if (icalDate.EndsWith("Z"))
                {
                    s += "Z";
                }
                return s;
            }
            catch (Exception)
            {
                // If even the date cannot be cut out (under 8 characters or null),
                // DateTime.MaxValue is returned in the sortable "s" pattern.
                String date = String.Format("{0:s}", DateTime.MaxValue);
                date.Replace(" ", "T");
                return date;
            }
        }

    }
}
