// Stand-in for the Google Calendar service, which cannot be reached from here: a small HTTP
// server on localhost that keeps calendars and events in memory and answers the REST calls of
// the Calendar API v3 that the program makes (any bearer token is accepted). It also serves the
// stand-in product site behind the program's url_ resources: /gCalendarSync/download/version.txt
// holds the newest version, the other pages are plain text.
// With a state file it also keeps what it holds there, so a restart finds it again.
// Usage: CalendarServer.exe [port (50080)] [newest version (1.0.0)] [state file]
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace CalendarServer
{
    public class CalendarServer
    {
        private const string Primary = "user@example.com";
        private readonly HttpListener listener = new HttpListener();
        private readonly string version;
        private readonly string stateFile;
        private readonly List<JObject> calendars = new List<JObject>();
        private readonly Dictionary<string, List<JObject>> events = new Dictionary<string, List<JObject>>();

        public CalendarServer(int port, string version, string stateFile = null)
        {
            this.version = version;
            this.stateFile = stateFile;
            listener.Prefixes.Add(string.Format("http://localhost:{0}/", port));
            if (stateFile != null && File.Exists(stateFile))
            {
                foreach (JProperty calendar in JObject.Parse(File.ReadAllText(stateFile)).Properties())
                {
                    AddCalendar((JObject)calendar.Value["calendar"], calendar.Name);
                    events[calendar.Name].AddRange(calendar.Value["events"].Cast<JObject>());
                }
                return;
            }
            AddCalendar(new JObject { ["summary"] = Primary, ["timeZone"] = "UTC" }, Primary);
        }

        public static void Main(string[] args)
        {
            var server = new CalendarServer(args.Length > 0 ? int.Parse(args[0]) : 50080, args.Length > 1 ? args[1] : "1.0.0",
                args.Length > 2 ? args[2] : null);
            server.Start();
            Console.WriteLine("CalendarServer listening");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        public void Stop()
        {
            listener.Close();
        }

        private void OnRequest(IAsyncResult result)
        {
            HttpListenerContext context;
            try
            {
                context = listener.EndGetContext(result);
                listener.BeginGetContext(OnRequest, null);
            }
            catch (Exception)
            {
                return;
            }
            var response = context.Response;
            try
            {
                int status;
                string body;
                lock (calendars)
                {
                    body = Handle(context.Request, out status);
                    if (stateFile != null && context.Request.HttpMethod != "GET")
                    {
                        File.WriteAllText(stateFile, new JObject(calendars.Select(c => new JProperty((string)c["id"],
                            new JObject { ["calendar"] = c, ["events"] = new JArray(events[(string)c["id"]]) }))).ToString());
                    }
                }
                var bytes = Encoding.UTF8.GetBytes(body ?? "");
                response.StatusCode = status;
                response.ContentType = body != null && body.StartsWith("{") ? "application/json; charset=UTF-8" : "text/plain; charset=UTF-8";
                response.ContentLength64 = bytes.Length;
                response.OutputStream.Write(bytes, 0, bytes.Length);
            }
            catch (Exception ex)
            {
                response.StatusCode = 500;
                Console.Error.WriteLine(ex);
            }
            response.Close();
        }

        private static JObject ReadBody(HttpListenerRequest request)
        {
            Stream stream = request.InputStream;
            if ((request.Headers["Content-Encoding"] ?? "").Contains("gzip"))
            {
                stream = new GZipStream(stream, CompressionMode.Decompress);
            }
            using (var reader = new StreamReader(stream, Encoding.UTF8))
            {
                return JObject.Parse(reader.ReadToEnd());
            }
        }

        private static string Error(int code, string message, out int status)
        {
            status = code;
            return new JObject { ["error"] = new JObject { ["code"] = code, ["message"] = message } }.ToString();
        }

        private string Handle(HttpListenerRequest request, out int status)
        {
            status = 200;
            var path = request.Url.AbsolutePath;
            var method = request.HttpMethod;
            if (path.StartsWith("/gCalendarSync/"))
            {
                return path.EndsWith("/download/version.txt") ? version : "gCalendarSync stand-in site: " + path;
            }
            var m = Regex.Match(path, "^/calendar/v3/(users/me/calendarList|calendars(?:/([^/]+)(?:/events(?:/([^/]+))?)?)?)$");
            if (!m.Success)
            {
                return Error(404, "Not Found", out status);
            }
            var calendarId = m.Groups[2].Success ? Uri.UnescapeDataString(m.Groups[2].Value) : null;
            var eventId = m.Groups[3].Success ? Uri.UnescapeDataString(m.Groups[3].Value) : null;
            if (m.Groups[1].Value == "users/me/calendarList")
            {
                // All calendars come back in one response with no nextPageToken, while the real
                // service pages this list.
                return new JObject { ["kind"] = "calendar#calendarList", ["items"] = new JArray(calendars) }.ToString();
            }
            if (calendarId == null)
            {
                if (method != "POST") return Error(405, "Method Not Allowed", out status);
                return AddCalendar(ReadBody(request), Guid.NewGuid().ToString("N") + "@group.calendar.google.com").ToString();
            }
            if (calendarId == "primary") calendarId = Primary;
            var calendar = calendars.FirstOrDefault(c => (string)c["id"] == calendarId);
            if (calendar == null)
            {
                return Error(404, "Not Found", out status);
            }
            if (!path.Contains("/events"))
            {
                // Any method on this path, PUT and DELETE included, only returns these fields,
                // where the real service acts on the calendar for those methods.
                return new JObject { ["kind"] = "calendar#calendar", ["id"] = calendar["id"], ["summary"] = calendar["summary"], ["timeZone"] = calendar["timeZone"] }.ToString();
            }
            var list = events[calendarId];
            if (eventId == null)
            {
                if (method == "POST")
                {
                    var item = ReadBody(request);
                    // A client-given id is kept even if another event in this calendar already has
                    // it, while the real service refuses a duplicate id.
                    item["id"] = item["id"] ?? Guid.NewGuid().ToString("N");
                    item["status"] = item["status"] ?? "confirmed";
                    list.Add(Touch(item));
                    return item.ToString();
                }
                return ListEvents(list, request.QueryString);
            }
            var found = list.FirstOrDefault(e => (string)e["id"] == eventId);
            if (found == null)
            {
                return Error(404, "Not Found", out status);
            }
            switch (method)
            {
                case "GET":
                    return found.ToString();
                case "PUT":
                    var item = ReadBody(request);
                    // The body replaces the stored event as sent, with no If-Match check, while
                    // the real service answers 412 when the ETag no longer matches.
                    item["id"] = eventId;
                    list[list.IndexOf(found)] = Touch(item);
                    return item.ToString();
                case "DELETE":
                    // A series goes with its changed and cancelled occurrences.
                    list.RemoveAll(e => e == found || (string)e["recurringEventId"] == eventId);
                    status = 204;
                    return null;
                default:
                    return Error(405, "Method Not Allowed", out status);
            }
        }

        private JObject AddCalendar(JObject calendar, string id)
        {
            calendar["kind"] = "calendar#calendarListEntry";
            calendar["id"] = id;
            calendar["accessRole"] = "owner";
            calendars.Add(calendar);
            events[id] = new List<JObject>();
            return calendar;
        }

        private static JObject Touch(JObject item)
        {
            item["kind"] = "calendar#event";
            item["updated"] = DateTime.UtcNow.ToString("yyyy-MM-dd'T'HH:mm:ss.fff'Z'");
            item["etag"] = "\"" + DateTime.UtcNow.Ticks + "\"";
            return item;
        }

        /// <summary>
        /// One page of maxResults events (default 250) from the offset that pageToken names.
        /// </summary>
        private static string ListEvents(List<JObject> list, System.Collections.Specialized.NameValueCollection query)
        {
            // pageToken is a plain offset, and timeMin, timeMax and the other filters are not
            // read, so pages run over every stored event in insertion order, while the real
            // service filters by time and its tokens are opaque.
            var start = int.Parse(query["pageToken"] ?? "0");
            var max = int.Parse(query["maxResults"] ?? "250");
            var page = new JObject { ["kind"] = "calendar#events", ["items"] = new JArray(list.Skip(start).Take(max)) };
            if (start + max < list.Count)
            {
                page["nextPageToken"] = (start + max).ToString();
            }
            return page.ToString();
        }
    }
}
