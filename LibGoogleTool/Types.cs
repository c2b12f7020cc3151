using System;

namespace LibGoogleTool
{
    /// <summary>UI language, in the order of the options dialog's language list.</summary>
    public enum eLang { System, English, Japanese }

    /// <summary>Proxy choice, in the order of the options dialog's proxy list, then Setting.</summary>
    public enum eProxy { System, NoUse, Setting }

    /// <summary>Sync direction, in the order of the direction list.</summary>
    public enum SyncWays
    {
        GtoO,
        OtoG,
        Both,
        Google2Outlook = GtoO,
        Outlook2Google = OtoG,
    }

    /// <summary>An item that has a stable id and a last-modified time.</summary>
    public interface IEntryItem
    {
        string EntryID { get; }
        DateTime LastModificationTime { get; }
    }
}
