/*
 * A WinForms control that edits one SyncDetail. It sets the Google calendar and Outlook folder
 * combos, sync direction, past/future ranges and accepted-only flag from a SyncDetail, and GetData
 * builds a new SyncDetail back from them. Verify runs the SyncDetail checks and shows failures as
 * error icons on the matching combo. The add buttons create calendars or folders through the
 * shared Google/Outlook instances and raise events for the owner.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LibGoogleTool;
using Google.Apis.Calendar.v3.Data;

namespace gCalendarSync
{
    public partial class SyncDetailControl : UserControl
    {
        private Google.Google google = Google.Google.GetInstance();
        private Outlook.Outlook outlook = Outlook.Outlook.GetInstance();
        /// <summary>
        /// This list comes from the SyncDetail passed in and is handed on unchanged by GetData,
        /// because no control edits it.
        /// </summary>
        private LinkDataList linkDataList;

        public  SyncDetailControl(SyncDetail syncDetail, List<CalendarListEntry> gCalList, List<Microsoft.Office.Interop.Outlook.MAPIFolder> oCalList)
        {
            InitializeComponent();
            // Data sources are filled before the texts below are assigned. This lets the
            // drop-down-list combos select a matching item.
            UpdateGoogleLabelDataSource(gCalList);
            UpdateOutlookLabelDataSource(oCalList);
            this.cmbGoogleCalendarLabel.Text = syncDetail.GoogleLabel;
            // Setting SelectedIndex fires cmbSyncWay_SelectedIndexChanged, which sets the tooltip
            // and direction image.
            this.cmbSyncWay.SelectedIndex = (int)syncDetail.SyncWay;
            this.cmbOutlookCalendarLabel.Text = syncDetail.OutlookLabel;
            // NumericUpDown.Value throws when given a value above Maximum. Oversized ranges are
            // lowered to Maximum here, which also changes the caller's SyncDetail.
            if (syncDetail.RangePaste > numRangePaste.Maximum) syncDetail.RangePaste = (int)numRangePaste.Maximum;
            numRangePaste.Value = syncDetail.RangePaste;
            if (syncDetail.RangeFeture > numRangeFeture.Maximum) syncDetail.RangeFeture = (int)numRangeFeture.Maximum;
            numRangeFeture.Value = syncDetail.RangeFeture;
            this.chkAcceptedOnly.Checked = syncDetail.AcceptedOnly;
            this.linkDataList = syncDetail.LinkDataList;
            lblSyncCount.Text = string.Format(LibGoogleTool.Properties.Resources.msg_LabelSyncCount, syncDetail.LinkDataList.Count);
        }

        public void UpdateGoogleLabelDataSource(List<CalendarListEntry> gCalList)
        {
            var templist = new List<String>();
            foreach (var item in gCalList)
            {
                templist.Add(item.Summary);
            }
            // The current text is saved first because replacing DataSource resets the selection.
            // It is then restored by value.
            String tempValue = this.cmbGoogleCalendarLabel.Text;
            this.cmbGoogleCalendarLabel.DataSource = templist;
            this.cmbGoogleCalendarLabel.SelectedItem = tempValue;
        }

        public void UpdateOutlookLabelDataSource(List<Microsoft.Office.Interop.Outlook.MAPIFolder> oCalList)
        {
            var templist = new List<String>();
            foreach (var item in oCalList)
            {
                // Outlook items are listed by full folder path, not folder name.
                templist.Add(item.FolderPath);
            }
            String tempValue = this.cmbOutlookCalendarLabel.Text;
            this.cmbOutlookCalendarLabel.DataSource = templist;
            this.cmbOutlookCalendarLabel.SelectedItem = tempValue;
        }

        public SyncDetail GetData()
        {
            var result = new SyncDetail();
            result.GoogleLabel = this.cmbGoogleCalendarLabel.Text;
            // This cast relies on the combo's item order matching the SyncWays values.
            result.SyncWay = (SyncWays)this.cmbSyncWay.SelectedIndex;
            result.OutlookLabel = this.cmbOutlookCalendarLabel.Text;
            result.RangePaste = (int)this.numRangePaste.Value;
            result.RangeFeture = (int)this.numRangeFeture.Value;
            result.AcceptedOnly = this.chkAcceptedOnly.Checked;
            result.LinkDataList = this.linkDataList;
            return result;
        }

        /// <summary>
        /// Returns false and marks the offending combo when SyncDetail.Verify throws any exception.
        /// Otherwise it returns true.
        /// </summary>
        public bool Verify(List<CalendarListEntry> gLabelList, List<Microsoft.Office.Interop.Outlook.MAPIFolder> oFolderList)
        {
            var syncDetail = GetData();
            try
            {
                syncDetail.Verify(gLabelList, oFolderList);
            }
            catch (Exception ex)
            {
                this.SetError(ex);
                return false;
            }

            return true;

        }

        public void SetError(Exception exception)
        {
            try
            {
                // The exception is rethrown so the catch clauses can pick a handler by its type.
                throw exception;
            }
            catch (GoogleLabelNotFoundException ex)
            {
                // The negative padding places the error icon over the combo's own area.
                this.errorProvider1.SetIconPadding(this.cmbGoogleCalendarLabel, -40);
                this.errorProvider1.SetError(this.cmbGoogleCalendarLabel, ex.Message);
            }
            catch (GoogleLabelDuplicatedException ex)
            {
                this.errorProvider1.SetIconPadding(this.cmbGoogleCalendarLabel, -40);
                this.errorProvider1.SetError(this.cmbGoogleCalendarLabel, ex.Message);
            }
            catch (OtulookLabelNotFoundException ex)
            {
                this.errorProvider1.SetIconPadding(this.cmbOutlookCalendarLabel, -40);
                this.errorProvider1.SetError(this.cmbOutlookCalendarLabel, ex.Message);
            }
            catch (OtulookLabelDuplicatedException ex)
            {
                this.errorProvider1.SetIconPadding(this.cmbOutlookCalendarLabel, -40);
                this.errorProvider1.SetError(this.cmbOutlookCalendarLabel, ex.Message);
            }
            catch (Exception)
            {
            }
        }

        private void cmbSyncWay_SelectedIndexChanged(object sender, EventArgs e)
        {
            SyncWays sw = (SyncWays)this.cmbSyncWay.SelectedIndex;
            switch (sw)
            {
                case SyncWays.Google2Outlook:
                    this.toolTip1.SetToolTip(this.cmbSyncWay, Properties.Resources.detail_1wayG2O);
                    this.picWay.Image = LibGoogleTool.Properties.Resources.syncDown;
                    break;
                case SyncWays.Outlook2Google:
                    this.toolTip1.SetToolTip(this.cmbSyncWay, Properties.Resources.detail_1wayO2G);
                    this.picWay.Image = LibGoogleTool.Properties.Resources.syncUp;
                    break;
                case SyncWays.Both:
                    this.toolTip1.SetToolTip(this.cmbSyncWay, Properties.Resources.detail_2way);
                    this.picWay.Image = LibGoogleTool.Properties.Resources.syncBoth;
                    break;
                // An index outside the three directions, such as -1, leaves the tooltip and image
                // unchanged.
                default:
                    break;
            }
        }

        private void cmbGoogleCalendarLabel_TextChanged(object sender, EventArgs e)
        {
            // Editing clears any error icon Verify left on this combo.
            this.errorProvider1.SetError((Control)sender, null);
            // The tooltip repeats the full text, so a long name stays readable when the combo is
            // narrow.
            this.toolTip2.SetToolTip((Control)sender, ((ComboBox)sender).Text);
            // Only the Google combo raises a change event. The Outlook handler below does not.
            if (EventDataGoogleLabelChanged != null)
                EventDataGoogleLabelChanged(sender, EventArgs.Empty);
        }

        private void cmbOutlookCalendarLabel_TextChanged(object sender, EventArgs e)
        {
            this.errorProvider1.SetError((Control)sender, null);
            this.toolTip2.SetToolTip((Control)sender, ((ComboBox)sender).Text);
        }

        private void btnAddGoogleLabel_Click(object sender, EventArgs e)
        {
            string input = Microsoft.VisualBasic.Interaction.InputBox(Properties.Resources.msg_CreateGoogleCalendarLabel, Application.ProductName);
            // An empty result, which includes a cancelled input box, creates nothing.
            if (!String.IsNullOrEmpty(input))
            {
                Cursor current = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    google.MakeCalendarLabel(input);
                    // The new name is selected only after this event. It can be selected only if a
                    // handler has added it to the combo's data source.
                    if (EventDataGoogleLabelAdd != null)
                        EventDataGoogleLabelAdd(sender, EventArgs.Empty);
                    this.cmbGoogleCalendarLabel.SelectedItem = input;
                }
                finally
                {
                    // The cursor is restored even when creation throws, and the exception still
                    // propagates to the caller.
                    Cursor.Current = current;
                }
            }
        }

        private void btnAddOutlookLabel_Click(object sender, EventArgs e)
        {
            string input = Microsoft.VisualBasic.Interaction.InputBox(Properties.Resources.msg_CreateOutlookCalendarFolder, Application.ProductName);
            if (!String.IsNullOrEmpty(input))
            {
                Cursor current = Cursor.Current;
                Cursor.Current = Cursors.WaitCursor;
                try
                {
                    var newFolder = outlook.MakeCalendarFolder(input);
                    if (EventDataOutlookFolderAdd != null)
                        EventDataOutlookFolderAdd(sender, EventArgs.Empty);
                    // The combo lists folder paths, so the new folder is selected by its
                    // FolderPath rather than by the typed name.
                    this.cmbOutlookCalendarLabel.SelectedItem = newFolder.FolderPath;
                }
                finally
                {
                    Cursor.Current = current;
                }
            }
        }

        /// <summary>
        /// These three events let the owner react to label changes and to new Google calendars or
        /// Outlook folders.
        /// </summary>
        public event EventHandler EventDataGoogleLabelChanged;
        public event EventHandler EventDataGoogleLabelAdd;
        public event EventHandler EventDataOutlookFolderAdd;
    }
}
