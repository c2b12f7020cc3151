using System;

namespace gCalendarSync
{
    /// <summary>
    /// LinkData for structure for mapping Google items and Outlook items
    /// </summary>
    [Serializable]
    public class LinkData
    {
        public LinkData()
        {
        }
        public LinkData(Google.Eventex gItem, Outlook.Eventex oItem)
        {
            this.GoogleId = gItem.EntryID;
            this.OutlookId = oItem.EntryID;
        }
        public string GoogleId { get; set;}
        public string OutlookId {get; set;}
    }
}
