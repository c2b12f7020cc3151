/*
 * Signs in to Google Calendar with OAuth and keeps the resulting CalendarService in a static field
 * that every other call here reads, so Authorize or ReAuthorize must run first. Before signing in,
 * the system proxy may be copied into process environment variables. The calendar calls list the
 * calendars the account owns and find one by display name or create it. GetEventList reads all of
 * a calendar's events, attaches changed instances to their recurring master and keeps single
 * events inside a date window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Google.Apis.Auth.OAuth2;
using Google.Apis.Calendar.v3;
using Google.Apis.Services;
using Google.Apis.Util.Store;
using System.IO;
using Google.Apis.Calendar.v3.Data;
using LibGoogleTool;
using log4net;
using System.Reflection;
using log4net.Core;

namespace gCalendarSync.Google
{
    public class Google : SingletonBase<Google>
    {
        private static readonly ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);


        /// <summary>
        /// Private so the class cannot be created with new from outside.
        /// </summary>
        private Google()
        {
        }

        /// <summary>
        /// Null until authorizeSub succeeds, and replaced on each later authorization.
        /// </summary>
        public static CalendarService Service;

        public void Authorize()
        {
            logger.Info("Authorize");
            authorizeSub(false);
        }
        public void ReAuthorize()
        {
            logger.Info("ReAuthorize");
            authorizeSub(true);
        }
        /// <summary>
        /// Loops until a credential is obtained or the user picks Cancel. On Cancel the unwrapped
        /// exception is rethrown, and Service and the saved account name stay as they were.
        /// </summary>
        private void authorizeSub(bool clearFlag)
        {
            UserCredential credential=null;
            setProxy();
            while (true)
            {
                try
                {
                    //////このDllは、アセンブリファイルを参照しないので、リソースファイルから得る。
                    string path = System.IO.Path.GetTempFileName();
                    //テンポラリファイルを開いているとクラッシュするのでバイトを書き込んだら閉じる
                    System.IO.File.WriteAllBytes(path, gCalendarSync.Properties.Resources.client_secrets);

                    // The client secrets are embedded as a resource and written to a temporary
                    // file so GoogleClientSecrets.Load can read them from a stream.
                    using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                    {
                        var fds = new FileDataStore("gCalendarSync", false);

                        if (clearFlag == true)
                        {
                            // Clearing the store named "gCalendarSync" removes the saved token, so
                            // AuthorizeAsync, which uses a store of the same name, has to ask the
                            // user to sign in again.
                            fds.ClearAsync().Wait();
                        }
                       
                        // "user" is the key the token is saved under. .Result blocks until sign-in
                        // finishes, and failures arrive wrapped in AggregateException.
                        credential = GoogleWebAuthorizationBroker
                            .AuthorizeAsync(GoogleClientSecrets.Load(stream).Secrets,
                                            new[] { CalendarService.Scope.Calendar },
                                            "user",
                                            CancellationToken.None,
                            new FileDataStore("gCalendarSync", false)).Result;
                    }
                    break;
                }
                catch (Exception ex)
                {
                    logger.Error("authorizeSub", ex);
                    // Unwraps one level so the dialog shows the real error message rather than the
                    // wrapper's.
                    if (ex is AggregateException)
                    {
                        ex=ex.InnerException;
                    }
                    DialogResult result = MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.RetryCancel, MessageBoxIcon.Error);

                    if (result == DialogResult.Cancel)
                    {
                        MessageBoxEx.Show(
                           LibGoogleTool.Properties.Resources.msg_GoogleAuthError,
                            MessageBoxButtons.OK, MessageBoxIcon.Error);
                        throw ex;
                    }

                }
            }

            Service = new CalendarService(new BaseClientService.Initializer()
            {
                HttpClientInitializer = credential,
                ApplicationName = "gCalendarSync",
            });

            // This makes a network call, and the Id of the primary calendar is saved as the
            // account name in settings.
            Properties.Settings.Default.GoogleAccountName = Service.Calendars.Get("primary").Execute().Id;

        }

        void setProxy()
        {
            // The stored combo box index is cast straight to eProxy, so the enum's order must
            // match the combo box items. Unknown indexes fall to default and change nothing.
            eProxy e = (eProxy)Properties.Settings.Default.cmbProxy_SelectedIndex;
            switch (e)
            {
                case eProxy.System:
                    try
                    {
                        //////ここでSystem.Netに設定されたプロキシを取得する
                        Uri uri = System.Net.WebRequest.DefaultWebProxy.GetProxy(new Uri("http://www.google.com/"));
                        // GetProxy returns the destination itself when no proxy applies, so a
                        // different URI means a proxy was found.
                        if (uri.AbsoluteUri != "http://www.google.com/")
                        {
                            string host = uri.Host;
                            string port = uri.AbsoluteUri.Split(':')[2].Replace("/", "");
                            logger.InfoFormat("Proxy is found. HostName:{0}, PortNo:{1}", host, port);

                            // These variables are set for the current process only.
                            System.Environment.SetEnvironmentVariable("http.proxyHost", host);
                            System.Environment.SetEnvironmentVariable("http.proxyPort", port);
                            System.Environment.SetEnvironmentVariable("https.proxyHost", host);
                            System.Environment.SetEnvironmentVariable("https.proxyPort", port);
                        }
                        else
                        {
                            logger.InfoFormat("Proxy is not found");
                        }
                    }
                    catch (Exception ex)
                    {
                        // A failure here is only logged, and authorization goes ahead without the
                        // proxy variables.
                        var message = "setProxy is error.";
                        logger.Error(message, ex);
                    }

                    break;
                case eProxy.NoUse:
                case eProxy.Setting:
                    //////なにもしない
                    break;
                default: break;
            }
        }

        /// <summary>
        /// Matches on Summary, the display name, among owned calendars only. With duplicate names
        /// the first one listed wins, and no match throws GoogleLabelNotFoundException.
        /// </summary>
        public CalendarListEntry GetCalendarId(string name)
        {
            foreach (CalendarListEntry item in this.GetCalendarList())
            {
                if (item.Summary == name)
                {
                    return item;
                }
            }

            throw new GoogleLabelNotFoundException(name);
       }

        public CalendarListEntry GetDefaultCalendar()
        {
            // The primary calendar is fetched only for its name and is then found again in the
            // owned list, so the result is a CalendarListEntry rather than a Calendar.
            return GetCalendarId(Service.Calendars.Get("primary").Execute().Summary);
        }

        public CalendarListEntry MakeCalendarLabel(string name)
        {
            Calendar calendar = new Calendar();
            calendar.Summary = name;
            // The new calendar takes the primary calendar's time zone.
            calendar.TimeZone= GetDefaultCalendar().TimeZone;
            Service.Calendars.Insert(calendar).Execute();
            // Insert's own result is not used. The calendar is found again by name, which returns
            // the first owned calendar with that name.
            return GetCalendarId(name);
        }

        public List<CalendarListEntry> GetCalendarList()
        {
            List<CalendarListEntry> lists = new List<CalendarListEntry>();
            foreach (CalendarListEntry item in Service.CalendarList.List().Execute().Items)
            {
                // Calendars the account can read or write but does not own are left out.
                if (item.AccessRole == "owner")
                {
                    lists.Add(item);
                }
            }

            return lists;
        }

        public EventExList GetEventList(CalendarListEntry cal,int rangePaste,int rangeFeture)
        {
            // Months are taken as 30 days. For example, rangePaste 2 and rangeFeture 3 give a
            // window from 60 days ago to 90 days ahead of now.
            DateTime after = DateTime.Now.AddDays(-30 * rangePaste);
            DateTime before = DateTime.Now.AddDays(30 * rangeFeture);

            var list = new EventExList();
            
            var lr= Service.Events.List(cal.Id);
            // This is the page size for each request; ExecuteAllPages still reads every page.
            lr.MaxResults = 25;

            // Every page is read first, so an exception is attached to its recurring event even
            // when the two come on different pages.
            var eventres = ExecuteAllPages(lr);

            while(true)
            {

                //////まず、繰り返しの予定を置いておく
                if (eventres.Items != null)
                {
                    // Items with a RecurringEventId are changed or cancelled instances of a
                    // series. This deferred query is run again for each master below.
                    var recurLists = eventres.Items.Where(a => a.RecurringEventId!= null);

                    // Only series masters and single events become Eventex entries.
                    foreach (var gitem in eventres.Items.Where(a=> a.RecurringEventId==null))
                    {
                        try
                        {
                            Eventex newItem = new Eventex(gitem, cal);

                            // An instance is matched to its master when its RecurringEventId
                            // equals the master's EntryID.
                            if (newItem.IsRecurring == true)
                            {
                                //////繰り返しイベントなら、リストから除外日時を探して追加する。
                                foreach (var exItem in recurLists.Where(a => newItem.EntryID == a.RecurringEventId))
                                {
                                    ////////Eventプロパティにとってリストの要素に追加する。
                                    newItem.Recurrence.Exceptions.Add(new RecurrenceException(exItem, cal));    
                                }

                            }

                            // Single events must start strictly inside the window, while recurring
                            // series are kept whatever their first start.
                            if ((newItem.StartTime > after && newItem.StartTime < before) ||
                                newItem.IsRecurring == true)
                            {
                                list.Add(newItem);
                            }
                        }

                        catch (Exception ex)
                        {
                            // A failure on one item is logged with its title, and the rest of the
                            // items are still processed.
                            var message = string.Format("Google item create error. ItemName:{0}", gitem.Summary);
                            logger.Error(message, ex);
                        }
                    }
                }
                else
                {
                    break;
                }

                // The pages were all read above, so there is no page token left and this ends the
                // loop. Null Items also ends it.
                if(string.IsNullOrEmpty(eventres.NextPageToken) == false)
                {
                    lr.MaxResults = 25;
                    lr.PageToken = eventres.NextPageToken;
                    eventres=lr.Execute();
                    continue;
                }
                break;
            }

            return list;
        }

        /// <summary>
        /// Reads every page of the request and returns the last page holding the items of all
        /// pages in order.
        /// </summary>
        public static Events ExecuteAllPages(EventsResource.ListRequest request)
        {
            var result = request.Execute();
            while (!string.IsNullOrEmpty(result.NextPageToken))
            {
                // The request object is reused, so after return its PageToken holds the last
                // page's token.
                request.PageToken = result.NextPageToken;
                var page = request.Execute();
                // Null Items on either side count as empty. With pages of 25, 25 and 10 items, the
                // returned page holds 60 and has an empty NextPageToken.
                page.Items = (result.Items ?? new List<Event>()).Concat(page.Items ?? new List<Event>()).ToList();
                result = page;
            }
            return result;
        }

        public string GetUrl()
        {
            return "https://www.google.com/calendar/";
        }
    }
}
