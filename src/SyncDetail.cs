/*
 * Holds one pairing between a Google calendar and an Outlook calendar folder, with its direction,
 * date range and stored links, and runs the sync for it. Sync loads both event lists and first
 * settles every stored link by updating, deleting or recreating the partner, removing handled
 * items from the lists. Whatever is left on each side is then treated as unlinked and, depending
 * on SyncWay, copied to the other side or deleted. LinkDataList carries the Google and Outlook id
 * pairs between runs and is changed in place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LibGoogleTool;
using gCalendarSync.Google;
using gCalendarSync.Outlook;
using System.Reflection;
using log4net;

using Google.Apis.Calendar.v3.Data;
using Microsoft.Office.Interop.Outlook;

namespace gCalendarSync {
    public class SyncDetail {
        private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

        public string GoogleLabel {
            get;set;
        }
        public SyncWays SyncWay {
            get;set;
        }
        public string OutlookLabel {
            get;set;
        }
        
        /// <summary>
        /// 同期するイベントの期間
        /// 前月取得
        /// </summary>
        public int RangePaste {
            // The Outlook query counts each unit as 30 days.
            get;set;
        }

        /// <summary>
        /// 同期するイベントの期間
        /// 未来月取得
        /// </summary>
        public int RangeFeture {
            get;set;
        }

        /// <summary>
        /// Only filters the Outlook side; the Google list is read without it.
        /// </summary>
        public bool AcceptedOnly
        {
            get;set;
        }

        /// <summary>
        /// リンク情報
        /// </summary>
        public LinkDataList LinkDataList {
            get;set;
        }

        /// <summary>
        /// A new detail starts with one month back, three ahead and no links; GetDefaultData uses
        /// three months back instead.
        /// </summary>
        public SyncDetail() {
            this.RangePaste = 1;
            this.RangeFeture = 3;
            this.LinkDataList = new LinkDataList();
        }

        /// <summary>
        /// ラベルチェック
        /// </summary>
        /// <param name="gLabelList"></param>
        /// <param name="oLabelList"></param>
        public void Verify(List<CalendarListEntry> gLabelList, List<MAPIFolder> oFolderList) {
            // Throws when the label is empty or matches no calendar summary. The Outlook check
            // below does the same against the folders' full paths.
            if (!gLabelList.Any(i => i.Summary == this.GoogleLabel) || string.IsNullOrEmpty(this.GoogleLabel)) {
                throw new GoogleLabelNotFoundException(this.GoogleLabel);
            }
            if (!oFolderList.Any(i => i.FolderPath == this.OutlookLabel) || string.IsNullOrEmpty(this.OutlookLabel)) {
                throw new OtulookLabelNotFoundException(this.OutlookLabel);
            }
        }

        /// <summary>
        /// デフォルト値
        /// </summary>
        /// <returns></returns>
        public static SyncDetail GetDefaultData() {
            // Builds settings from the current state of both services. It takes the Google
            // calendar saved in application settings if it still resolves, otherwise the default
            // calendar, and it takes the Outlook default calendar folder.
            var google = gCalendarSync.Google.Google.GetInstance();
            var outlook = Outlook.Outlook.GetInstance();

            var result = new SyncDetail();

            // Google
            try {
                // Called only to test that the saved label resolves; GoogleLabelNotFoundException
                // sends control to the fallback below.
                google.GetCalendarId(Properties.Settings.Default.cmbGoogleCalendarLabelText);
                result.GoogleLabel = Properties.Settings.Default.cmbGoogleCalendarLabelText;
            }
            catch (GoogleLabelNotFoundException) {
                result.GoogleLabel = google.GetDefaultCalendar().Summary;
            }

            // Outlook
            result.OutlookLabel = outlook.GetDefaultFolder().FolderPath;

            result.SyncWay = SyncWays.Both;

            //初期値
            result.RangePaste = 3;
            result.RangeFeture = 3;

            result.AcceptedOnly = false;

            // テーブル取得
            result.LinkDataList = new LinkDataList();
            // Links stored in the older table format are carried over when present; otherwise Sync
            // would treat those pairs as unlinked and copy them again.
            var linkTableOld = LinkTableOld.Load();
            if (linkTableOld != null ) {
                result.LinkDataList = new LinkDataList();
                foreach (var link in linkTableOld.data) {
                    result.LinkDataList.Add(link);
                }
            }
            return result;
        }

        /// <summary>
        /// 同期
        /// </summary>
        /// <param name="detail"></param>
        /// <returns></returns>
        public bool Sync() {
            // Returns true when any item failed. Each error is logged, and the run moves on to the
            // next item instead of stopping.
            var result = false;

            logger.Info(string.Format("Sync start, G:{0}, O:{1}", GoogleLabel, OutlookLabel));

            // Outlook
            var outlook = Outlook.Outlook.GetInstance();
            // A connection that is no longer active is dropped and a new instance made before any
            // folder is read.
            if (!outlook.IsActive()) {
                Outlook.Outlook.ClearInstance();
                outlook = Outlook.Outlook.GetInstance();
            }

            // Google
            var google = gCalendarSync.Google.Google.GetInstance();
            // The resolved calendar is used both for reading and for creating Google events below.
            var calendar = google.GetCalendarId(this.GoogleLabel);
            EventExList GelementList = google.GetEventList(calendar, this.RangePaste, this.RangeFeture);

            // フォルダ
            var folder = outlook.GetCalendarFolder(this.OutlookLabel);
            EventExList OelementList = outlook.GetEventList(folder, this.RangePaste, this.RangeFeture, AcceptedOnly);

            logger.Info(string.Format("Get item, G:{0}, O:{1}, Way:{2}", 
                GelementList.Count(), OelementList.Count(), SyncWay.ToString()));

            // *.Idがnullだとインスタンス消せないのであえて変数受け

            logger.Info("Sync Start (LinkDataList)");
            // Iterates a copy because the loop removes and re-adds entries in LinkDataList itself.
            var links = this.LinkDataList.DeepCopy();
            foreach (var link in links)
            {
                Outlook.Eventex oItem = null;
                try
                {
                    // A null result means the id was not found in that side's fetched list, and
                    // the branches below read this as the item being gone from that side.
                    Google.Eventex gItem = (Google.Eventex)GelementList.GetTask(link.GoogleId);
                    oItem = (Outlook.Eventex)OelementList.GetTask(link.OutlookId);

                    // データ未状態
                    if (null == gItem && null == oItem)
                    {
                        // データ削除
                        LinkDataList.Remove(link);
                        continue;
                    }

                    // 同期ありの処理
                    if (null != gItem && null != oItem)
                    {
                        // In Both mode the later modification wins, and a tie goes to Google, so
                        // Outlook is overwritten.
                        if (!gItem.IsSame(oItem)) {
                            switch (SyncWay)
                            {
                                case SyncWays.Both:
                                    if (gItem.LastModificationTime >= oItem.LastModificationTime)
                                    {
                                        logger.Info(string.Format("GoogleEvent:{0}, Action:{1}", gItem.Subject, "Update Outlook"));
                                        oItem.Read(gItem);
                                        oItem.Update();
                                    }
                                    else {
                                        logger.Info(string.Format("GoogleEvent:{0}, Action:{1}", gItem.Subject, "Update Google"));
                                        gItem.Read(oItem);
                                        gItem.Update();
                                    }
                                    break;

                                case SyncWays.GtoO:
                                    logger.Info(string.Format("GoogleEvent:{0}, Action:{1}", gItem.Subject, "Update Outlook"));
                                    oItem.Read(gItem);
                                    oItem.Update();
                                    break;

                                case SyncWays.OtoG:
                                    logger.Info(string.Format("GoogleEvent:{0}, Action:{1}", gItem.Subject, "Update Google"));
                                    gItem.Read(oItem);
                                    gItem.Update();
                                    break;
                            }
                        }

                        // 取得済みのデータ削除
                        GelementList.RemoveAll(x => x.EntryID == gItem.EntryID);
                        OelementList.RemoveAll(x => x.EntryID == oItem.EntryID);

                        // 更新
                        LinkDataList.Remove(link);
                        // The link is rebuilt from the two current items.
                        LinkDataList.Add(gItem, oItem);
                    }
                    // 書込む方向が一方通行の場合
                    else if (null != gItem && null == oItem) {
                        switch (SyncWay) {
                            case SyncWays.OtoG:
                            case SyncWays.Both:
                                logger.Info(string.Format("GoogleEvent:{0}, Action:{1}", gItem.Subject, "Delete Google"));

                                // 取得済みのデータ削除
                                GelementList.RemoveAll(x => x.EntryID == gItem.EntryID);

                                LinkDataList.Remove(link);
                                LinkDataList.Remove(gItem);
                                gItem.Delete();
                                break;

                            case SyncWays.GtoO:
                                logger.Info(string.Format("GoogleEvent:{0}, Action:{1}", gItem.Subject, "Add Outlook"));

                                // 新規作成
                                oItem = Outlook.Eventex.CreateItem(gItem, folder);

                                LinkDataList.Remove(link);
                                LinkDataList.Add(gItem, oItem);

                                // 取得済みのデータ削除
                                GelementList.RemoveAll(x => x.EntryID == gItem.EntryID);
                                break;
                        }
                    }
                    else if (null == gItem && null != oItem) {
                        switch (SyncWay) {
                            case SyncWays.GtoO:
                            case SyncWays.Both:
                                logger.Info(string.Format("OutlookEvent:{0}, Action:{1}", oItem.Subject, "Delete Outlook"));

                                // 取得済みのデータ削除
                                OelementList.RemoveAll(x => x.EntryID == oItem.EntryID);

                                LinkDataList.Remove(link);
                                LinkDataList.Remove(oItem);
                                oItem.Delete();
                                break;

                            case SyncWays.OtoG:
                                logger.Info(string.Format("OutlookEvent:{0}, Action:{1}", oItem.Subject, "Add Google"));

                                // 新規作成
                                gItem = Google.Eventex.CreateItem(oItem, calendar);

                                LinkDataList.Remove(link);
                                LinkDataList.Add(gItem, oItem);

                                // 取得済みのデータ削除
                                OelementList.RemoveAll(x => x.EntryID == oItem.EntryID);
                                break;
                        }
                    }

                    // Releases the desktop COM item once its link is handled. On the exception
                    // path the catch below releases it.
                    if (null != oItem)
                    {
                        oItem.Dispose();
                    }
                }
                catch (System.Exception e)
                {
                    // The failure marks the run as having errors but does not stop the remaining
                    // links.
                    result = true;

                    logger.Info("Sync error was occured from LinkDataList.", e);
                    // The failed link's items are kept out of the loops below, which would copy
                    // them as new items.
                    GelementList.RemoveAll(x => x.EntryID == link.GoogleId);
                    OelementList.RemoveAll(x => x.EntryID == link.OutlookId);
                    if (null != oItem) oItem.Dispose();

                    // 次のgitemへ進む
                    continue;
                }
            }
            
            // 未処理分は新規作成する
            logger.Info("Sync Start (Google)");
            // Google events left here have no link. In GtoO and Both they are copied to Outlook
            // and linked; in OtoG they are deleted from Google, so Google follows Outlook.
            foreach (Google.Eventex gitem in GelementList)
            {
                try
                {
                    switch (this.SyncWay) {
                        case SyncWays.GtoO:
                        case SyncWays.Both:
                            logger.Info(string.Format("GoogleEvent:{0}, Action:{1}", gitem.Subject, "Add Outlook"));

                            var oitem = Outlook.Eventex.CreateItem(gitem, folder);
                            LinkDataList.Add(gitem, oitem);
                            // The new Outlook item is only needed for its ids in the link, so it
                            // is released right away.
                            oitem.Dispose();

                            break;

                        case SyncWays.OtoG:
                            logger.Info(string.Format("GoogleEvent:{0}, Action:{1}", gitem.Subject, "Delete Google"));

                            LinkDataList.Remove(gitem);
                            gitem.Delete();
                            break;
                    }

                }
                catch (System.Exception e)
                {
                    result = true;

                    logger.Info("Sync error was occured from Google.", e);

                    // 次のgitemへ進む
                    continue;
                }
            }

            logger.Info("Sync Start (Outlook)");
            // Outlook items left here are unlinked. In OtoG and Both they are copied to Google and
            // linked; in GtoO they are deleted from Outlook.
            foreach (Outlook.Eventex oitem in OelementList)
            {
                try
                {
                    switch (this.SyncWay)
                    {
                        case SyncWays.OtoG:
                        case SyncWays.Both:
                            logger.Info(string.Format("OutlookEvent:{0}, Action:{1}", oitem.Subject, "Add Google"));

                            var gItem = Google.Eventex.CreateItem(oitem, calendar);
                            LinkDataList.Add(gItem, oitem);
                            break;

                        case SyncWays.GtoO:
                            logger.Info(string.Format("OutlookEvent:{0}, Action:{1}", oitem.Subject, "Delete Outlook"));

                            LinkDataList.Remove(oitem);
                            oitem.Delete();
                            break;
                    }
                    // Not reached when Create or Delete throws; the catch below releases it then.
                    oitem.Dispose();
                }
                catch (System.Exception e)
                {
                    result = true;

                    logger.Info("Sync error was occured from Outlook.", e);
                    oitem.Dispose();

                    // 次のoitemへ進む
                    continue;
                }
            }

            System.Diagnostics.Trace.WriteLine(GC.GetTotalMemory(false));

            GC.Collect();

            // Collectの効果を確認するため
            System.Diagnostics.Trace.WriteLine(GC.GetTotalMemory(false));

            logger.Info("Sync finish");

            return result;
        }
    }
}
