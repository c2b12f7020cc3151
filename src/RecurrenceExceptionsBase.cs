/*
 * Keeps a series' exception list. Read replaces the list with copies of another list's entries,
 * and IsSame compares two lists regardless of order. Remove and IsSame both match entries through
 * the entry's IsSame, so dates compare by day and deleted entries ignore their Event.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace gCalendarSync
{
    public abstract class RecurrenceExceptionsBase
    {
        public List<RecurrenceExceptionBase> List { get; set; }

        public RecurrenceExceptionsBase()
        {
            List = new List<RecurrenceExceptionBase>();
        }
        public void Add(RecurrenceExceptionBase e)
        {
            List.Add(e);

        }
        public void Remove(RecurrenceExceptionBase e)
        {
            // Only the first matching entry is removed, and the break is needed because the list
            // changes under the running foreach.
            foreach (var v in List)
            {
                if (v.IsSame(e))
                {
                    List.Remove(v);
                    break;
                }
            }
        }
        public void Read(RecurrenceExceptionsBase target)
        {
            List.Clear();
            foreach (var a in target.List)
            {
                var item = new RecurrenceExceptionBase();
                item.Read(a);
                this.Add(item);
            }
        }
        public bool IsSame(RecurrenceExceptionsBase target)
        {
            if (List.Count != target.List.Count)
            {
                return false;
            }

            // Equal counts, plus a match for every entry of this list, make the lists equal.
            foreach (var a in List)
            {
                bool isMatched = false;
                foreach (var b in target.List)
                {
                    if (a.IsSame(b))
                    {
                        isMatched = true;
                        break;
                    }
                }
                if (!isMatched)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
