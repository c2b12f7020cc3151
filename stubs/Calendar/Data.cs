// Stand-in for the data classes of the Google Calendar API v3 client library: only the fields
// that src/ reads or writes, under the JSON names the public REST API documents.
using System;
using System.Collections.Generic;
using Google.Apis.Requests;
using Newtonsoft.Json;

namespace Google.Apis.Calendar.v3.Data
{
    public class Calendar : IDirectResponseSchema
    {
        [JsonProperty("id")] public virtual string Id { get; set; }
        [JsonProperty("summary")] public virtual string Summary { get; set; }
        [JsonProperty("timeZone")] public virtual string TimeZone { get; set; }
        [JsonProperty("etag")] public virtual string ETag { get; set; }
    }

    /// <summary>
    /// Deriving from Calendar lets a list entry be used as a Calendar; in the client library
    /// CalendarListEntry is a class of its own that implements IDirectResponseSchema directly.
    /// </summary>
    public class CalendarListEntry : Calendar
    {
        [JsonProperty("accessRole")] public virtual string AccessRole { get; set; }
    }

    public class CalendarList : IDirectResponseSchema
    {
        [JsonProperty("items")] public virtual IList<CalendarListEntry> Items { get; set; }
        [JsonProperty("nextPageToken")] public virtual string NextPageToken { get; set; }
        [JsonProperty("etag")] public virtual string ETag { get; set; }
    }

    public class EventDateTime : IDirectResponseSchema
    {
        /// <summary>The date of an all-day event, "yyyy-mm-dd".</summary>
        [JsonProperty("date")] public virtual string Date { get; set; }
        [JsonProperty("dateTime")] public virtual DateTime? DateTime { get; set; }
        [JsonProperty("timeZone")] public virtual string TimeZone { get; set; }
        [JsonProperty("etag")] public virtual string ETag { get; set; }
    }

    public class Event : IDirectResponseSchema
    {
        [JsonProperty("id")] public virtual string Id { get; set; }
        [JsonProperty("status")] public virtual string Status { get; set; }
        [JsonProperty("summary")] public virtual string Summary { get; set; }
        [JsonProperty("description")] public virtual string Description { get; set; }
        [JsonProperty("location")] public virtual string Location { get; set; }
        [JsonProperty("start")] public virtual EventDateTime Start { get; set; }
        [JsonProperty("end")] public virtual EventDateTime End { get; set; }
        [JsonProperty("recurrence")] public virtual IList<string> Recurrence { get; set; }
        [JsonProperty("recurringEventId")] public virtual string RecurringEventId { get; set; }
        [JsonProperty("originalStartTime")] public virtual EventDateTime OriginalStartTime { get; set; }
        [JsonProperty("updated")] public virtual DateTime? Updated { get; set; }
        [JsonProperty("etag")] public virtual string ETag { get; set; }
    }

    public class Events : IDirectResponseSchema
    {
        [JsonProperty("items")] public virtual IList<Event> Items { get; set; }
        [JsonProperty("nextPageToken")] public virtual string NextPageToken { get; set; }
        [JsonProperty("etag")] public virtual string ETag { get; set; }
    }
}
