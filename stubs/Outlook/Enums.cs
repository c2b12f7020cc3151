// Stand-in for Outlook's object model: the enumerations src/ uses, with Outlook's documented values.
using System;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlItemType { olMailItem = 0, olAppointmentItem = 1 }

    /// <summary>
    /// Holds only two of Outlook's default folders.
    /// </summary>
    public enum OlDefaultFolders { olFolderDeletedItems = 3, olFolderCalendar = 9 }

    public enum OlRecurrenceType
    {
        olRecursDaily = 0, olRecursWeekly = 1, olRecursMonthly = 2, olRecursMonthNth = 3,
        olRecursYearly = 5, olRecursYearNth = 6
    }

    [Flags]
    public enum OlDaysOfWeek
    {
        olSunday = 1, olMonday = 2, olTuesday = 4, olWednesday = 8, olThursday = 16,
        olFriday = 32, olSaturday = 64
    }

    public enum OlRecurrenceState { olApptNotRecurring = 0, olApptMaster = 1, olApptOccurrence = 2, olApptException = 3 }

    public enum OlResponseStatus
    {
        olResponseNone = 0, olResponseOrganized = 1, olResponseTentative = 2, olResponseAccepted = 3,
        olResponseDeclined = 4, olResponseNotResponded = 5
    }
}
