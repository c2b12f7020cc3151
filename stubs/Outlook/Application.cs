// Stand-in for Outlook's object model: Application, NameSpace, folders and their item
// collections, kept in one XML store file (see Store.cs).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Outlook
{
    public class Application
    {
        private readonly Store store = Store.Load();

        /// <summary>A new appointment belongs to the default calendar but is stored only on Save.</summary>
        public object CreateItem(OlItemType itemType)
        {
            return new AppointmentItem(store, store.Calendar);
        }

        public NameSpace GetNamespace(string type)
        {
            return new NameSpace(store);
        }
    }

    public class NameSpace
    {
        private readonly Store store;
        internal NameSpace(Store store) { this.store = store; }

        public Folders Folders { get { store.Refresh(); return store.Root.Folders; } }

        public MAPIFolder GetDefaultFolder(OlDefaultFolders folderType)
        {
            store.Refresh();
            return folderType == OlDefaultFolders.olFolderCalendar ? store.Calendar : store.DeletedItems;
        }
    }

    public class MAPIFolder
    {
        internal readonly Store store;
        internal readonly MAPIFolder parent;
        internal readonly List<AppointmentItem> items = new List<AppointmentItem>();

        internal MAPIFolder(Store store, MAPIFolder parent, string name, OlItemType type)
        {
            this.store = store;
            this.parent = parent;
            Name = name;
            DefaultItemType = type;
            Folders = new Folders(this);
        }

        public string Name { get; private set; }
        public OlItemType DefaultItemType { get; private set; }
        public Folders Folders { get; private set; }

        /// <summary>"\\Mailbox\Calendar\Sub": the parent's path, a backslash and the name.</summary>
        public string FolderPath
        {
            get { return (parent == null || parent.parent == null ? "\\" : parent.FolderPath) + "\\" + Name; }
        }

        public Items Items { get { return new Items(items); } }
    }

    public class Folder : MAPIFolder
    {
        internal Folder(Store store, MAPIFolder parent, string name, OlItemType type)
            : base(store, parent, name, type) { }
    }

    public class Folders : IEnumerable
    {
        private readonly MAPIFolder owner;
        internal readonly List<Folder> list = new List<Folder>();
        internal Folders(MAPIFolder owner) { this.owner = owner; }

        /// <summary>A new subfolder holds the same kind of items as its parent.</summary>
        public MAPIFolder Add(string name)
        {
            var folder = new Folder(owner.store, owner, name, owner.DefaultItemType);
            list.Add(folder);
            owner.store.Save();
            return folder;
        }

        public IEnumerator GetEnumerator() { return list.ToList().GetEnumerator(); }
    }

    public class Items : IEnumerable
    {
        private static readonly Regex filter = new Regex(
            @"^\(\[Start\] > '(.+)' And \[Start\] < '(.+)'\) or \[IsRecurring\] = True$");
        private readonly List<AppointmentItem> list;
        internal Items(IEnumerable<AppointmentItem> list) { this.list = list.ToList(); }

        /// <summary>
        /// Knows the one filter src/ builds: a start inside the window (dates in the current
        /// culture's short format), or a recurring item.
        /// </summary>
        public Items Restrict(string criteria)
        {
            var m = filter.Match(criteria);
            if (!m.Success) throw new ArgumentException("Unsupported filter: " + criteria);
            var after = DateTime.Parse(m.Groups[1].Value, CultureInfo.CurrentCulture);
            var before = DateTime.Parse(m.Groups[2].Value, CultureInfo.CurrentCulture);
            return new Items(list.Where(i => (i.Start > after && i.Start < before) || i.IsRecurring));
        }

        public IEnumerator GetEnumerator() { return list.GetEnumerator(); }
    }
}
