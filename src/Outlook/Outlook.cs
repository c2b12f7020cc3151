/*
 * Wraps the Outlook desktop session to find calendar folders and read appointments from them.
 * GetCalendarFolderList walks every store's folder tree, and GetCalendarFolder picks one folder
 * from that list by its full path. GetEventList loads a folder's appointments within a month-based
 * window around today and wraps each one as an Eventex. The class is a singleton through
 * OutlookBase, which supplies the oNameSpace session all these methods use.
 */
using LibGoogleTool;
using Microsoft.Office.Interop.Outlook;
using System;
using System.Collections.Generic;
using System.IO;
using Interop = Microsoft.Office.Interop.Outlook;

namespace gCalendarSync.Outlook
{
    public class Outlook : OutlookBase<Outlook>
    {
        /// <summary>
        /// Private, so instances come only through the instance handling in OutlookBase.
        /// </summary>
        private Outlook()
            : base() { }

        /// <summary>
        /// 予定入力用データの検索
        /// </summary>
        /// <param name="paste">前端</param>
        /// <param name="feture">後端</param>
        /// <returns></returns>
        public EventExList GetEventList(
            MAPIFolder folder, 
            int rangePaste, int rangeFeture, bool acceptOnly)
        {
            var result = new EventExList();
            Interop.Items myItems = folder.Items;

            List<object> oList = new List<object>();
            // Each range unit counts as 30 days, so rangePaste 1 and rangeFeture 3 give a window
            // from 30 days ago to 90 days ahead of now.
            DateTime after = DateTime.Now.AddDays(30 * -rangePaste);
            DateTime before = DateTime.Now.AddDays(30 * rangeFeture);

            // The filter takes items starting strictly inside the window plus every recurring item
            // whatever its start, so a series that began earlier is still read. The dates use the
            // current culture's short date format.
            var res = myItems.Restrict(@"([Start] > '" + after.ToString("d") + @"' And [Start] < '" + before.ToString("d") + "') or [IsRecurring] = True");
            // Results are collected into a plain list first and examined in a second pass below.
            foreach (var item in res)
            {
                oList.Add(item);
            }

            // 再取得
            foreach (object item in oList)
            {
                // Items of any other type in the folder are skipped.
                if (item is AppointmentItem)
                {
                    AppointmentItem appointment = (AppointmentItem)item;

                    // 保存が終わっていないものは入込まない
                    if (!appointment.Saved)
                    {
                        continue;
                    }

                    bool isTarget = false;
                    // With acceptOnly set, only accepted items, meetings the user organized and
                    // items with no response status are taken. Tentative, declined and
                    // not-yet-answered invitations are left out.
                    if (acceptOnly) {
                        // 受理した物と、自分の作った物
                        if (appointment.ResponseStatus == OlResponseStatus.olResponseAccepted
                            || appointment.ResponseStatus == OlResponseStatus.olResponseOrganized
                            || appointment.ResponseStatus == OlResponseStatus.olResponseNone)
                        {
                            isTarget = true;
                        }
                    } else {
                        isTarget = true;
                    }

                    if (isTarget)
                    {
                        result.Add(new Eventex(appointment));
                    }
                }
            }

            return result;
        }

        public MAPIFolder GetDefaultFolder()
        {
            return this.oNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderCalendar);
        }

        /// <summary>
        /// カレンダーパスのカレンダーを返却
        /// なければ、Exception
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public MAPIFolder GetCalendarFolder(string name)
        {
            // The whole FolderPath must match exactly, so a bare folder name without its store and
            // parent path is not found.
            foreach (var item in this.GetCalendarFolderList())
            {
                if (item.FolderPath == name)
                {
                    return item;
                }
            }
            throw new OtulookLabelNotFoundException(name);
        }

        /// <summary>
        /// カレンダー作る
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        public MAPIFolder MakeCalendarFolder(string name)
        {
            // Only the last path segment is used, so "\\Store\Calendar\Work" creates a folder
            // named "Work" directly under the default calendar, whatever the rest of the path
            // says.
            return this.GetDefaultFolder().Folders.Add(Path.GetFileName(name));
        }

        public List<MAPIFolder> GetCalendarFolderList()
        {
            return this.getCalendarNameList(this.oNameSpace.Folders);
        }

        /// <summary>
        /// Recurses depth first, adding each calendar folder before its subfolders. Non-calendar
        /// folders are not added but are still searched, so calendars below them are found. The
        /// Deleted Items folder is skipped with its whole subtree, and a folder that throws is
        /// dropped together with its subtree.
        /// </summary>
        private List<MAPIFolder> getCalendarNameList(Folders folders)
        {
            var result = new List<MAPIFolder>();
            foreach (Folder folder in folders)
            {
                try
                {
                    // ごみ箱は入込まない
                    if (folder.FolderPath == oNameSpace.GetDefaultFolder(OlDefaultFolders.olFolderDeletedItems).FolderPath)
                    {
                        continue;
                    }

                    if (folder.DefaultItemType == OlItemType.olAppointmentItem)
                    {
                        result.Add(folder);
                        result.AddRange(this.getCalendarNameList(folder.Folders));
                    }
                    else
                    {
                        result.AddRange(this.getCalendarNameList(folder.Folders));
                    }
                }
                catch (System.Exception)
                {
                    // データベースにアクセスできないフォルダ用
                }
            }
            return result;
        }
    }
}
