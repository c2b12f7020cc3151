using System;
using Google.Apis.Calendar.v3;
using Google.Apis.Calendar.v3.Data;
using LibGoogleTool;
using Interop = Microsoft.Office.Interop.Outlook;

namespace gCalendarSync.Google {
    /// <summary>
    /// Wraps an online calendar event in the shared event shape used for comparison and copying.
    /// </summary>
    public class Eventex  : EventExBase, IGoogleEvent {
        public new Recurrence Recurrence {
            get;
            set;
        }

        public Event EventExSource { get; set; }

        public Eventex(Event item) {
            // The K specifier accepts a Z or a numeric offset, so the parsed time depends on the
            // offset the service returns.
            const string timePattern = "yyyy'-'MM'-'dd'T'HH':'mm':'ssK";

            this.EventExSource = item;

            this.EntryID = item.Id;
            // An event counts as all-day when its start has a date-only value.
            this.IsAllDayEvent = !string.IsNullOrEmpty(item.Start.Date);
            this.Subject = item.Summary;
            this.Body = item.Description;

            this.Recurrence = new Recurrence(this, item.Recurrence);
            if (IsAllDayEvent) {
                this.StartTime = DateTime.ParseExact(item.Start.Date, "yyyy'-'MM'-'dd", null);
                this.EndTime = DateTime.ParseExact(item.End.Date, "yyyy'-'MM'-'dd", null);
            }	
            else {
                this.StartTime = DateTime.ParseExact(item.Start.DateTime, timePattern, null);
                this.EndTime = DateTime.ParseExact(item.End.DateTime, timePattern, null);
            }

            robustTimeSpan();
        }

        public Eventex(DateTime startTime, DateTime endTime, bool isAllDayEvent) {
            this.StartTime = startTime;
            this.EndTime = endTime;
            this.IsAllDayEvent = isAllDayEvent;

            // A blank event defaults to daily recurrence. This only shapes the field; whether it
            // is written out is decided elsewhere.
            this.Recurrence = new Recurrence(this, null);
            this.Recurrence.RecurrenceType = Interop.OlRecurrenceType.olRecursDaily;
        }

        public CalendarService GetCalendarService() {
            var x = gCalendarSync.Google.Google.GetCalendarService();
            return x;
        }

        /// <summary>
        /// ObjectのEntryIDからインスタンスを再取得する
        /// </summary>
        /// <param name="ns"></param>
        /// <param name="calendarId"></param>
        /// <returns></returns>
        public Event ReLoadItem(CalendarService service, string calendarId) {
            // 再取得 してみないと更新されているかわからないため
            var reitem = service.Events.Get(calendarId, this.EventExSource.Id).Execute();

            // 最新時間を取得
            this.LastModificationTime = reitem.Updated.Value.ToLocalTime();
            return reitem;
        }
        
        public void Update() {
            var service = this.GetCalendarService();

            // 再取得 してみないと更新されているかわからないため
            Event reitem = this.ReLoadItem(service, this.EventExSource.Organizer.Email);

            this.WriteItem(service, reitem);
        }

        public static Eventex CreateItem(gCalendarSync.Outlook.Eventex item, CalendarListEntry calendar)
        {
            var service = gCalendarSync.Google.Google.GetCalendarService();

            Event target = new Event();
            target.End = new EventDateTime();
            target.Start = new EventDateTime();
            // An empty event is inserted first to obtain a server ID, then filled in by WriteItem.
            // If WriteItem fails, the empty event stays on the server.
            target = service.Events.Insert(target, calendar.Id).Execute();

            var gitem = new Eventex(target);
            gitem.WriteItem(service, target);

            return gitem;
        }

        public void Delete()
        {
            var service = gCalendarSync.Google.Google.GetCalendarService();
            service.Events.Delete(this.EventExSource.Organizer.Email, this.EventExSource.Id).Execute();
        }

        /// <summary>
        /// 特定の条件以下の場合に補正するメソッド
        /// </summary>
        /// <param name="start"></param>
        /// <param name="end"></param>
        /// <returns></returns>
        private void robustTimeSpan() {
            // 終日から変更するとGoogle側で落ちるときあるのを補正
            var timeSpan = this.EndTime.Subtract(this.StartTime);

            // 終日に変更された場合、時間分計算する(30分限定。1時間単位だと日付加算される場合有り）
            if (timeSpan.Days <= 0 && this.IsAllDayEvent) {
                this.EndTime = this.StartTime.AddMinutes(30);
            }
                // 終日に変更された場合、一日単位で計算する
            else if (0 < timeSpan.Days && this.IsAllDayEvent) {
                this.EndTime = this.StartTime.AddDays(timeSpan.Days);
            }
        }
    }
}
