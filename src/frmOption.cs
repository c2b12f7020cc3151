/*
 * Options dialog in which each tab holds one pairing of a Google calendar with an Outlook calendar
 * folder, alongside the language, proxy and sync-interval settings. On load, initialize fetches
 * the calendar and folder lists, builds one tab per stored SyncDetail and writes back only the
 * valid pairings. OK fetches the lists again, validates every tab, rejects duplicate calendars or
 * folders, asks before discarding the links of a pairing whose labels changed, and then saves.
 * Cancel reloads the settings. Tab events keep every tab's lists current when a calendar or folder
 * is added.
 */
using System;
using System.Security.Authentication;
using System.Windows.Forms;
using LibGoogleTool;
using System.Collections.Generic;
using Google.Apis.Calendar.v3.Data;
using Microsoft.Office.Interop.Outlook;
using System.Linq;
using gCalendarSync.Google;
using gCalendarSync.Outlook;

namespace gCalendarSync
{
    public partial class frmOption : Form
	{
        /// <summary>
        /// Cached lists shared by every tab; initialize, btnOk_Click and the add events refresh
        /// them.
        /// </summary>
        private List<CalendarListEntry> gLabelList = null;
        private List<MAPIFolder> oFolderList = null;
        /// <summary>
        /// When set, refreshScreen hides Cancel and moves OK into its place.
        /// </summary>
        public bool InitFlag { get; set; }

        public frmOption()
        {
            InitializeComponent();
        }

        private void frmOption_Load(object sender, EventArgs e)
        {
            initialize();
            refreshScreen();
        }

		private void btnOk_Click(object sender, EventArgs e)
		{
			var wkCur = Cursor.Current;

            Cursor.Current = Cursors.WaitCursor;
			try
			{
                // The lists are fetched again so tabs are checked against the current calendars
                // and folders, not those from load time.
                this.gLabelList = Google.Google.GetInstance().GetCalendarList();
                this.oFolderList = Outlook.Outlook.GetInstance().GetCalendarFolderList();

                var wkGLabels = new List<string>();
                var wkOLabels = new List<string>();
                var wkSyncDetails = new List<gCalendarSync.SyncDetail>();

                // The cast assumes every page is a TabPageSyncDetail, which createTabPage
                // guarantees. The first invalid tab is selected and the method returns with
                // nothing saved; the finally block still restores the cursor.
                foreach (TabPageSyncDetail wkTab in this.tab.TabPages)
                {
                    if (!wkTab.SyncCont.Verify(this.gLabelList, this.oFolderList))
                    {
                        this.tab.SelectedTab = wkTab;
                        return;
                    }
                    var wkSyncDetail = wkTab.SyncCont.GetData();

                    // Labels are compared as exact strings across tabs. For example, two tabs
                    // using the same Google calendar stop at the second tab.
                    if (wkGLabels.Contains(wkSyncDetail.GoogleLabel))
                    {
                        wkTab.SyncCont.SetError(new GoogleLabelDuplicatedException(wkSyncDetail.GoogleLabel));
                        this.tab.SelectedTab = wkTab;
                        return;
                    }
                    wkGLabels.Add(wkSyncDetail.GoogleLabel);

                    if (wkOLabels.Contains(wkSyncDetail.OutlookLabel))
                    {
                        wkTab.SyncCont.SetError(new OtulookLabelDuplicatedException(wkSyncDetail.OutlookLabel));
                        this.tab.SelectedTab = wkTab;
                        return;
                    }
                    wkOLabels.Add(wkSyncDetail.OutlookLabel);
                    
                    wkSyncDetails.Add(wkSyncDetail);
                }

                // 変更したかをチェックする
                if (Properties.Settings.Default.SyncDetails != null)
                {
                    // Tabs are matched to stored details by position: tab i is compared with
                    // stored entry i, and tabs beyond the stored count count as new.
                    foreach (var pair in wkSyncDetails.Select((d, i) => new { detail = d, index = i }))
                    {
                        if (Properties.Settings.Default.SyncDetails.Count > pair.index)
                        {
                            var before = Properties.Settings.Default.SyncDetails[pair.index];
                            // The labels are joined as "google-outlook", so a change on either
                            // side makes the strings differ, e.g. "Work-Calendar" against
                            // "Home-Calendar".
                            var beforeLabel = string.Format("{0}-{1}", before.GoogleLabel, before.OutlookLabel);
                            var afterLabel = string.Format("{0}-{1}", pair.detail.GoogleLabel, pair.detail.OutlookLabel);

                            if (beforeLabel != afterLabel && pair.detail.LinkDataList != null && pair.detail.LinkDataList.Count > 0)
                            {
                                // ラベルが変更されているかつ、既に同期済みの場合
                                var result = MessageBox.Show(string.Format(LibGoogleTool.Properties.Resources.msg_ChangeLabel, beforeLabel, afterLabel),
                                                                System.Windows.Forms.Application.ProductName,
                                                                MessageBoxButtons.YesNo,
                                                                MessageBoxIcon.Question);
                                // Yes replaces the links with an empty LinkDataList. No returns
                                // before anything is saved and leaves the dialog open.
                                if (result == DialogResult.Yes)
                                {
                                    // 同期情報をクリアする
                                    pair.detail.LinkDataList = new LinkDataList();
                                }
                                else
                                {
                                    // 決定前に戻す
                                    return;
                                }
                            }
                        }
                    }
                    
                }
                // The stored list is replaced as a whole, so deleted tabs drop their pairings.
                Properties.Settings.Default.SyncDetails = wkSyncDetails;


                // 言語が変更されていれば再起動を促す
                if (Properties.Settings.Default.cmbLanguage_SelectedIndex != this.cmbLanguage.SelectedIndex)
                {
                    MessageBox.Show(Properties.Resources.msgChangeLanguage);
                    Properties.Settings.Default.cmbLanguage_SelectedIndex = this.cmbLanguage.SelectedIndex;
                }

                Properties.Settings.Default.cmbProxy_SelectedIndex = this.cmbProxy.SelectedIndex;

                // This save also commits the sync interval, which the designer binds directly into
                // Settings.
                Properties.Settings.Default.Save();
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			finally
			{
				Cursor.Current = wkCur;
			}
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			// Reload discards unsaved setting changes, such as a sync interval edited through the
			// data binding.
			Properties.Settings.Default.Reload();
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnReAuthentication_Click(object sender, EventArgs e)
        {
			var result = MessageBoxEx.Show(Properties.Resources.msg_ReAuthentication, MessageBoxButtons.YesNo);
			if (result == DialogResult.Yes)
			{
				try
				{
					// After re-authorising, all pairings are cleared and saved, and the dialog is
					// rebuilt. An AuthenticationException from ReAuthorize leaves the settings as
					// they were.
					Google.Google.GetInstance().ReAuthorize();

                    // 同期情報をクリアする
                    Properties.Settings.Default.SyncDetails = null;

					Properties.Settings.Default.Save();
					this.initialize();
					this.refreshScreen();
				}
				catch(AuthenticationException)
				{
					return;
				}
			}
		}

        private void btnAddPage_Click(object sender, EventArgs e)
        {
            var wkCur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // 新規作成
                createTabPage(new SyncDetail());

                refreshScreen();
            }
            finally
            {
                Cursor.Current = wkCur;
            }
        }

        private void btnDeletePage_Click(object sender, EventArgs e)
        {
            var wkCur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                // At least one tab always remains; with a single tab the click does nothing.
                if (this.tab.TabPages.Count <= 1)
                {
                    return;
                }

                this.tab.TabPages.Remove(this.tab.SelectedTab);

                refreshScreen();
            }
            finally
            {
                Cursor.Current = wkCur;
            }
        }

        private void initialize()
        {
            var wkCur = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            try
            {
                this.lblAccountName.Text = Properties.Settings.Default.GoogleAccountName;

                tab.TabPages.Clear();

                this.gLabelList = Google.Google.GetInstance().GetCalendarList();
                this.oFolderList = Outlook.Outlook.GetInstance().GetCalendarFolderList();

                var wkSyncDetails = Properties.Settings.Default.SyncDetails;
                // With no stored pairings, one default SyncDetail is shown instead.
                if (wkSyncDetails == null || wkSyncDetails.Count == 0)
                {
                    wkSyncDetails = new List<SyncDetail>();
                    var wkSyncDetail = SyncDetail.GetDefaultData();
                    wkSyncDetails.Add(wkSyncDetail);
                }

                this.cmbLanguage.SelectedIndex = Properties.Settings.Default.cmbLanguage_SelectedIndex;
                this.cmbProxy.SelectedIndex = Properties.Settings.Default.cmbProxy_SelectedIndex;

                var lastList = new List<SyncDetail>();
                // 画面に展開する
                foreach (var v in wkSyncDetails)
                {
                    // A detail whose calendar or folder no longer exists makes Verify throw one of
                    // the two caught exceptions, and it is left out of both the tabs and lastList.
                    // Other exceptions propagate.
                    try
                    {
                        v.Verify(this.gLabelList, this.oFolderList);
                        lastList.Add(v);
                        createTabPage(v);
                    }
                    catch (GoogleLabelNotFoundException){}
                    catch (OtulookLabelNotFoundException){}

                }

                // 先頭を表示
                tab.SelectedIndex = 0;

                // ゴミを削除する
                Properties.Settings.Default.SyncDetails = lastList;
                // Saving the pruned list here means stale pairings are gone even if the dialog is
                // then cancelled.
                Properties.Settings.Default.Save();
            }
            finally
            {
                Cursor.Current = wkCur;
            }
        }

        private void createTabPage(SyncDetail s)
        {
            var wkPage = new TabPageSyncDetail(s, this.gLabelList, this.oFolderList);
            // A fresh SyncDetail gives an empty tab title, which shows as "New" until a Google
            // calendar is chosen.
            if (string.IsNullOrEmpty(wkPage.Text))
            {
                wkPage.Text = "New";
            }

            // The tab title follows the text of the Google calendar combo box.
            wkPage.SyncCont.EventDataGoogleLabelChanged += (sender, e) =>
                {
                    var cmb = (ComboBox)sender;
                    wkPage.Text = cmb.Text;
                };
            // Adding a calendar or folder in one tab refreshes the shared list and pushes it to
            // every tab.
            wkPage.SyncCont.EventDataGoogleLabelAdd += (sender, e) =>
                {
                    this.gLabelList = Google.Google.GetInstance().GetCalendarList();
                    foreach (TabPageSyncDetail wkTab in tab.TabPages)
                    {
                        wkTab.SyncCont.UpdateGoogleLabelDataSource(this.gLabelList);
                    }
                };
            wkPage.SyncCont.EventDataOutlookFolderAdd += (sender, e) =>
                {
                    this.oFolderList = Outlook.Outlook.GetInstance().GetCalendarFolderList();
                    foreach (TabPageSyncDetail wkTab in tab.TabPages)
                    {
                        wkTab.SyncCont.UpdateOutlookLabelDataSource(this.oFolderList);
                    }
                };
            tab.TabPages.Add(wkPage);
            tab.SelectedTab = wkPage;
        }

        private void refreshScreen()
        {
            if (this.InitFlag)
            {
                this.btnCancel.Enabled = false;
                this.btnCancel.Visible = false;
                this.btnOk.Location = this.btnCancel.Location;
            }
            
            // Delete is enabled only while more than one tab exists, matching the guard in
            // btnDeletePage_Click.
            this.btnDeletePage.Enabled = (this.tab.TabPages.Count > 1);
        }
	}
}
