/*
 * Wraps one exception instance of a recurring Google Calendar event. It records the start time
 * that instance originally had. When the API status is "cancelled" it marks the instance deleted;
 * otherwise it wraps the instance in an Eventex flagged as not the series master.
 */
using Google;
using Google.Apis;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Calendar.v3;
using Google.Apis.Calendar.v3.Data;
using Google.Apis.Services;
using gCalendarSync.ExtensionMethods;


namespace gCalendarSync.Google
{
    /// <summary>
    /// Google Calendar の予定詳細
    /// </summary>
    public class RecurrenceException : RecurrenceExceptionBase
    {
        /// <summary>
        /// 元の予定
        /// </summary>
        private Event item;

        /// <summary>
        /// 元のカレンダー
        /// </summary>
        private CalendarListEntry cal;

        public RecurrenceException(Event myItem, CalendarListEntry myCal)
        {
            this.item = myItem;
            this.cal = myCal;

            // 対象の日時を取得する
            this.OriginalDate = item.OriginalStartTime.ToDateTime();

            // 削除されたイベントか判定する
            if (item.Status == "cancelled")
            {
                // This constructor leaves Event unassigned on this path, so check Deleted before
                // using Event.
                this.Deleted = true;
            }
            else
            {
                this.Deleted = false;

                // Google Calendar の予定詳細のインスタンスを格納する
                this.Event = new Eventex(myItem, myCal);

                // 先頭の予定ではない
                this.Event.IsRecurrenceMaster = false;
            }
        }
    }
}
