// Stand-in for the Google Calendar API v3 client library (Google.Apis.Calendar.v3), which no
// registry here serves. Built on the served Google.Apis runtime, it holds only the services,
// requests and data classes that src/ calls. Its address is the Initializer's BaseUri, else the
// environment variable GOOGLE_CALENDAR_BASE_URI, else Google's own.
using System;
using System.Collections.Generic;
using Google.Apis.Calendar.v3.Data;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Discovery;
using Google.Apis.Util;

namespace Google.Apis.Calendar.v3
{
    public class CalendarService : BaseClientService
    {
        public class Scope
        {
            public static string Calendar = "https://www.googleapis.com/auth/calendar";
        }

        private readonly string baseUri;

        public CalendarService(Initializer initializer) : base(initializer)
        {
            baseUri = GetEffectiveUri(BaseUriOverride ?? Environment.GetEnvironmentVariable("GOOGLE_CALENDAR_BASE_URI"),
                "https://www.googleapis.com/calendar/v3/");
            Calendars = new CalendarsResource(this);
            CalendarList = new CalendarListResource(this);
            Events = new EventsResource(this);
        }

        public override IList<string> Features { get { return new string[0]; } }
        public override string Name { get { return "calendar"; } }
        public override string BaseUri { get { return baseUri; } }
        public override string BasePath { get { return "calendar/v3/"; } }

        public virtual CalendarsResource Calendars { get; private set; }
        public virtual CalendarListResource CalendarList { get; private set; }
        public virtual EventsResource Events { get; private set; }
    }

    /// <summary>One REST call: its method, its path below BaseUri and, for a write, its body.</summary>
    public class CalendarBaseServiceRequest<TResponse> : ClientServiceRequest<TResponse>
    {
        private readonly string method, path;
        private readonly object body;

        internal CalendarBaseServiceRequest(IClientService service, string method, string path, object body) : base(service)
        {
            this.method = method;
            this.path = path;
            this.body = body;
            InitParameters();
        }

        /// <summary>
        /// Returns the REST path, such as "calendars/{calendarId}", where the real client library
        /// gives the method's own name, such as "get".
        /// </summary>
        public override string MethodName { get { return path; } }
        public override string HttpMethod { get { return method; } }
        public override string RestPath { get { return path; } }
        protected override object GetBody() { return body; }

        /// <summary>Declares the parameters that the subclass's [RequestParameter] properties carry.</summary>
        protected void Declare(string name, bool inPath)
        {
            RequestParameters[name] = new Parameter { Name = name, IsRequired = inPath, ParameterType = inPath ? "path" : "query" };
        }
    }

    public class CalendarRequest<TResponse> : CalendarBaseServiceRequest<TResponse>
    {
        internal CalendarRequest(IClientService service, string method, string path, object body, string calendarId)
            : base(service, method, path, body)
        {
            CalendarId = calendarId;
            Declare("calendarId", true);
        }

        [RequestParameter("calendarId", RequestParameterType.Path)]
        public virtual string CalendarId { get; private set; }
    }

    public class CalendarsResource
    {
        private readonly IClientService service;
        public CalendarsResource(IClientService service) { this.service = service; }

        public virtual CalendarRequest<Data.Calendar> Get(string calendarId)
        {
            return new CalendarRequest<Data.Calendar>(service, "GET", "calendars/{calendarId}", null, calendarId);
        }

        public virtual CalendarBaseServiceRequest<Data.Calendar> Insert(Data.Calendar body)
        {
            return new CalendarBaseServiceRequest<Data.Calendar>(service, "POST", "calendars", body);
        }
    }

    public class CalendarListResource
    {
        private readonly IClientService service;
        public CalendarListResource(IClientService service) { this.service = service; }

        /// <summary>
        /// No query parameters are declared, so no page token or page size can be passed here,
        /// unlike the real list request, which takes pageToken, maxResults and further filters.
        /// </summary>
        public virtual CalendarBaseServiceRequest<CalendarList> List()
        {
            return new CalendarBaseServiceRequest<CalendarList>(service, "GET", "users/me/calendarList", null);
        }
    }

    public class EventsResource
    {
        private readonly IClientService service;
        public EventsResource(IClientService service) { this.service = service; }

        public class ListRequest : CalendarRequest<Events>
        {
            internal ListRequest(IClientService service, string calendarId)
                : base(service, "GET", "calendars/{calendarId}/events", null, calendarId)
            {
                // Only these two query parameters exist in this stub; the real events list request
                // also takes time range, search text and other filters.
                Declare("maxResults", false);
                Declare("pageToken", false);
            }

            [RequestParameter("maxResults", RequestParameterType.Query)]
            public virtual int? MaxResults { get; set; }

            [RequestParameter("pageToken", RequestParameterType.Query)]
            public virtual string PageToken { get; set; }
        }

        /// <summary>A call on one event of a calendar.</summary>
        public class EventRequest<TResponse> : CalendarRequest<TResponse>
        {
            internal EventRequest(IClientService service, string method, object body, string calendarId, string eventId)
                : base(service, method, "calendars/{calendarId}/events/{eventId}", body, calendarId)
            {
                EventId = eventId;
                Declare("eventId", true);
            }

            [RequestParameter("eventId", RequestParameterType.Path)]
            public virtual string EventId { get; private set; }
        }

        public virtual ListRequest List(string calendarId)
        {
            return new ListRequest(service, calendarId);
        }

        public virtual CalendarRequest<Event> Insert(Event body, string calendarId)
        {
            return new CalendarRequest<Event>(service, "POST", "calendars/{calendarId}/events", body, calendarId);
        }

        public virtual EventRequest<Event> Update(Event body, string calendarId, string eventId)
        {
            return new EventRequest<Event>(service, "PUT", body, calendarId, eventId);
        }

        public virtual EventRequest<string> Delete(string calendarId, string eventId)
        {
            return new EventRequest<string>(service, "DELETE", null, calendarId, eventId);
        }
    }
}
