// Stand-in for Outlook's object model: the mailbox store, one XML file whose path is the
// environment variable OUTLOOK_STUB_STORE (default ~/.local/share/OutlookStub/store.xml).
// A missing file starts as a mailbox "Outlook" with the folders "Calendar" and "Deleted Items".
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Microsoft.Office.Interop.Outlook
{
    internal class Store
    {
        private const string DateFormat = "yyyy-MM-ddTHH:mm:ss";
        private readonly string path;
        internal MAPIFolder Root, Calendar, DeletedItems;

        private DateTime loaded;

        private Store(string path)
        {
            this.path = path;
        }

        internal static string FilePath
        {
            get
            {
                return Environment.GetEnvironmentVariable("OUTLOOK_STUB_STORE") ?? Path.Combine(
                    Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "OutlookStub", "store.xml");
            }
        }

        internal static Store Load()
        {
            var store = new Store(FilePath);
            store.Refresh();
            return store;
        }

        /// <summary>
        /// Reads the file again when someone else has written it since, as Outlook shows what
        /// was put into its store while it runs.
        /// </summary>
        internal void Refresh()
        {
            // A reload builds new folder and item objects, so objects handed out before it are not
            // part of what Save writes afterwards, while Outlook's objects stay tied to the store.
            if (File.Exists(path) && File.GetLastWriteTimeUtc(path) == loaded) return;
            Root = new Folder(this, null, "", OlItemType.olMailItem);
            Calendar = DeletedItems = null;
            if (!File.Exists(path))
            {
                var mailbox = AddFolder(Root, "Outlook", OlItemType.olMailItem);
                Calendar = AddFolder(mailbox, "Calendar", OlItemType.olAppointmentItem);
                DeletedItems = AddFolder(mailbox, "Deleted Items", OlItemType.olMailItem);
            }
            else
            {
                foreach (var e in XDocument.Load(path).Root.Elements("folder"))
                {
                    ReadFolder(e, Root);
                }
            }
            // Also writes back the ids given to items that came without one.
            Save();
        }

        private Folder AddFolder(MAPIFolder parent, string name, OlItemType type)
        {
            var folder = new Folder(this, parent, name, type);
            parent.Folders.list.Add(folder);
            return folder;
        }

        private void ReadFolder(XElement e, MAPIFolder parent)
        {
            var folder = AddFolder(parent, (string)e.Attribute("name"),
                (string)e.Attribute("type") == "appointment" ? OlItemType.olAppointmentItem : OlItemType.olMailItem);
            if ((string)e.Attribute("default") == "calendar") Calendar = folder;
            if ((string)e.Attribute("default") == "deleted") DeletedItems = folder;
            foreach (var i in e.Elements("item")) folder.items.Add(ReadItem(i, folder, null));
            foreach (var f in e.Elements("folder")) ReadFolder(f, folder);
        }

        private AppointmentItem ReadItem(XElement e, MAPIFolder folder, RecurrencePattern owner)
        {
            var item = new AppointmentItem(this, folder)
            {
                EntryID = (string)e.Attribute("id") ?? Guid.NewGuid().ToString("N").ToUpperInvariant(),
                Saved = true,
                Subject = (string)e.Attribute("subject"),
                Body = (string)e.Attribute("body"),
                Location = (string)e.Attribute("location"),
                Start = Date(e, "start"),
                End = Date(e, "end"),
                AllDayEvent = (bool?)e.Attribute("allDay") ?? false,
                ReminderSet = (bool?)e.Attribute("reminder") ?? false,
                ResponseStatus = (OlResponseStatus)Enum.Parse(typeof(OlResponseStatus), (string)e.Attribute("response") ?? "olResponseNone"),
                LastModificationTime = e.Attribute("modified") != null ? Date(e, "modified") : DateTime.Now,
                owner = owner,
            };
            var r = e.Element("recurrence");
            if (r != null)
            {
                var p = item.GetRecurrencePattern();
                p.RecurrenceType = (OlRecurrenceType)Enum.Parse(typeof(OlRecurrenceType), (string)r.Attribute("type"));
                // Only a weekly pattern has a day by default: its start day.
                p.DayOfWeekMask = (OlDaysOfWeek)((int?)r.Attribute("daysOfWeek") ?? (p.RecurrenceType == OlRecurrenceType.olRecursWeekly ? (int)p.DayOfWeekMask : 0));
                p.Interval = (int?)r.Attribute("interval") ?? 1;
                p.Instance = (int?)r.Attribute("instance") ?? 0;
                p.PatternStartDate = r.Attribute("start") != null ? Date(r, "start") : item.Start.Date;
                if (r.Attribute("occurrences") != null) p.Occurrences = (int)r.Attribute("occurrences");
                if (r.Attribute("end") != null) p.PatternEndDate = Date(r, "end");
                foreach (var x in r.Elements("exception"))
                {
                    var changed = x.Element("item");
                    var appointment = changed == null ? null : ReadItem(changed, folder, p);
                    if (appointment != null) appointment.originalDate = Date(x, "originalDate");
                    p.exceptions.Add(new Exception(Date(x, "originalDate"), changed == null, appointment));
                }
            }
            return item;
        }

        private static DateTime Date(XElement e, string name)
        {
            return DateTime.Parse((string)e.Attribute(name), CultureInfo.InvariantCulture);
        }

        private static string Text(DateTime date)
        {
            return date.ToString(DateFormat, CultureInfo.InvariantCulture);
        }

        internal void Save()
        {
            // If the file marks no folder as the calendar, nothing is written back and the default
            // calendar comes back null, while Outlook always has one.
            if (Calendar == null) return;
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            new XDocument(new XElement("store", Root.Folders.list.Select(WriteFolder))).Save(path);
            loaded = File.GetLastWriteTimeUtc(path);
        }

        private XElement WriteFolder(Folder f)
        {
            return new XElement("folder",
                new XAttribute("name", f.Name),
                new XAttribute("type", f.DefaultItemType == OlItemType.olAppointmentItem ? "appointment" : "mail"),
                f == Calendar ? new XAttribute("default", "calendar") : f == DeletedItems ? new XAttribute("default", "deleted") : null,
                f.items.Select(WriteItem),
                f.Folders.list.Select(WriteFolder));
        }

        private XElement WriteItem(AppointmentItem i)
        {
            var p = i.pattern;
            return new XElement("item",
                i.owner == null ? new XAttribute("id", i.EntryID) : null,
                i.Subject == null ? null : new XAttribute("subject", i.Subject),
                i.Body == null ? null : new XAttribute("body", i.Body),
                i.Location == null ? null : new XAttribute("location", i.Location),
                new XAttribute("start", Text(i.Start)),
                new XAttribute("end", Text(i.End)),
                new XAttribute("allDay", i.AllDayEvent),
                new XAttribute("reminder", i.ReminderSet),
                new XAttribute("response", i.ResponseStatus),
                new XAttribute("modified", Text(i.LastModificationTime)),
                p == null ? null : new XElement("recurrence",
                    new XAttribute("type", p.RecurrenceType),
                    new XAttribute("daysOfWeek", (int)p.DayOfWeekMask),
                    new XAttribute("interval", p.Interval),
                    new XAttribute("instance", p.Instance),
                    new XAttribute("start", Text(p.PatternStartDate)),
                    p.NoEndDate || p.Occurrences == 0 ? null : new XAttribute("occurrences", p.Occurrences),
                    p.NoEndDate || p.PatternEndDate == DateTime.MinValue ? null : new XAttribute("end", Text(p.PatternEndDate)),
                    p.exceptions.Select(x => new XElement("exception",
                        new XAttribute("originalDate", Text(x.OriginalDate)),
                        x.Deleted ? null : WriteItem(x.AppointmentItem)))));
        }
    }
}
