/*
 * A tab page that hosts one SyncDetailControl, filling the tab and built from a SyncDetail and the
 * Google and Outlook calendar lists. The tab is titled with the Google label, and GetData reads
 * the edited settings back from the control.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace gCalendarSync
{
    class TabPageSyncDetail : TabPage
    {
        public SyncDetailControl SyncCont;

        public TabPageSyncDetail(SyncDetail detail, 
                                List<global::Google.Apis.Calendar.v3.Data.CalendarListEntry> gCalList,
                                List<Microsoft.Office.Interop.Outlook.MAPIFolder> oCalList)
        {
            SyncCont = new SyncDetailControl(detail, gCalList, oCalList);
            SyncCont.Dock = DockStyle.Fill;
            Controls.Add(SyncCont);
            this.Text = detail.GoogleLabel;
        }

        public SyncDetail GetData()
        {
            return SyncCont.GetData();
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // TabPageSyncDetail
            // 
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ResumeLayout(false);

        }

    }
}
