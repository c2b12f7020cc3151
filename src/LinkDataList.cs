/*
 * Keeps the Google-to-Outlook event Id pairs and refuses a pair when either Id is already linked,
 * so each event maps to at most one partner. Removal works by either side's Id or by the exact
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace gCalendarSync
{
    [Serializable]
    public class LinkDataList: List<LinkData>
    {
        public void Add(Google.Eventex gItem, Outlook.Eventex oItem)
        {
            // A duplicate Google or Outlook Id throws ApplicationException and leaves the list
            // unchanged.
            if (this.Any(a => (a.GoogleId == gItem.EntryID)))
            {
                throw new ApplicationException(string.Format("Duplicate Google item Id = {0}, subject = {1}", gItem.EntryID, gItem.Subject));
            }
            if (this.Any(a => (a.OutlookId == oItem.EntryID)))
            {
                throw new ApplicationException(string.Format("Duplicate Outlook item Id= {0}, subject = {1}", oItem.EntryID, oItem.Subject));
            }

            this.Add(new LinkData(gItem, oItem));
        }
        public void Remove(Google.Eventex gItem)
        {
            this.RemoveAll(x => (x.GoogleId == gItem.EntryID));
        }
        public void Remove(Outlook.Eventex oItem)
        {
            this.RemoveAll(x => (x.OutlookId == oItem.EntryID));
        }
        public void Remove(LinkData target)
        {
            this.RemoveAll(x => (x.GoogleId == target.GoogleId && x.OutlookId == target.OutlookId));
        }
        public LinkDataList DeepCopy()
        {
            LinkDataList other = new LinkDataList();
            foreach (var a in this)
            {
                // Each pair is copied into a new LinkData, so changes to the copy's entries do not
                // reach this list. Null entries stay null.
                other.Add(a == null ? null : new LinkData() { GoogleId = a.GoogleId, OutlookId = a.OutlookId });
            }
            return other;
        }
    }
}
