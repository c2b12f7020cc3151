/*
 * Converts between Google Calendar recurrence strings and the recurrence model shared through
 * RecurrenceBase, which uses Outlook's enum values. The constructor parses RRULE lines from the
 * Google event into those values. GetString builds the RRULE line back from them. Read and IsSame
 * extend the base copy and comparison with the end condition. The end of a pattern is held either
 * as a count in Occurrences or as a date in PatternEndDate, and the two setters clear each other
 * so at most one is in effect; NoEndDate says whether either applies.
 */
using System;
using System.Collections.Generic;
using Interop = Microsoft.Office.Interop.Outlook;

namespace gCalendarSync.Google {
    public class Recurrence : RecurrenceBase {
        private static DateTime baseDate = new DateTime(1601, 1, 1);
        private Eventex _parent = null;
        public override Interop.OlRecurrenceType RecurrenceType { get; set; }
        public override Interop.OlDaysOfWeek DayOfWeekMask { get; set; }
        public override int Interval { get; set; }
        public override int Instance { get; set; }
        public override DateTime PatternStartDate { get; set; }
        private DateTime _PatternEndDate;
        /// <summary>
        /// Setting a real date clears Occurrences, so a pattern does not carry both a count and an
        /// end date. Assigning DateTime.MinValue means "no end date" and leaves the count alone.
        /// </summary>
        public override DateTime PatternEndDate
        {
            get {
                return this._PatternEndDate;
            }
            set {
                this._PatternEndDate = value;
                if (this.PatternEndDate != DateTime.MinValue)
                {
                    this._Occurrences = 0;
                }
            }
        }

        private int _Occurrences;
        /// <summary>
        /// A nonzero count resets PatternEndDate to DateTime.MinValue. That nested set does not
        /// touch the count again, because the PatternEndDate setter only clears it for dates other
        /// than MinValue, so the two setters cannot loop.
        /// </summary>
        public override int Occurrences {
            get {
                return this._Occurrences;
            }
            set {
                this._Occurrences = value;
                if (value != 0)
                {
                    this.PatternEndDate = DateTime.MinValue;
                }
            }
        }
        public override bool NoEndDate { get; set; }

        /// <summary>
        /// Reads the event's recurrence lines, each in the form "NAME:VALUE". A null list leaves
        /// the pattern at its defaults with an empty exception set. Only lines named RRULE are
        /// parsed, and all others are skipped here. For "RRULE:FREQ=WEEKLY;INTERVAL=2;BYDAY=MO,WE"
        /// the result is Weekly, Interval 2, mask Monday|Wednesday, with no end.
        /// </summary>
        public Recurrence(Eventex parent, IList<string> targets) {
            this._parent = parent;
            this.Exceptions = new RecurrenceExceptions();
            
            if (targets == null) {
                return;
            }

            foreach (string target in targets) {
                string[] nameValue = target.Split(new char[] { ':' });
                if (nameValue[0] == "RRULE") {
                    // 共通の初期設定
                    this.PatternStartDate = DateTime.Parse(parent.StartTime.ToString("yyyy/MM/dd"));

                    // These are defaults for keys the rule may omit: an interval of 1 and no end,
                    // which a later COUNT or UNTIL turns off.
                    this.Interval = 1;
                    this.NoEndDate = true;
                    // Keys are handled in the order they appear in the rule. Keys not listed in
                    // the switch below, such as WKST, are ignored.
                    foreach (string pair in nameValue[1].Split(new char[] { ';' })) {
                        string[] keyValue = pair.Split(new char[] { '=' });
                        switch (keyValue[0]) {
                            case "FREQ":
                                switch (keyValue[1]) {
                                    case "DAILY":
                                        this.RecurrenceType = Interop.OlRecurrenceType.olRecursDaily;
                                        break;
                                    case "WEEKLY":
                                        this.RecurrenceType = Interop.OlRecurrenceType.olRecursWeekly;
                                        break;
                                    case "MONTHLY":
                                        this.RecurrenceType = Interop.OlRecurrenceType.olRecursMonthly;
                                        break;
                                    case "YEARLY":
                                        this.RecurrenceType = Interop.OlRecurrenceType.olRecursYearly;
                                        break;
                                    default:
                                        throw new ApplicationException("Unkown FREQ Data " + keyValue[1]);
                                }
                                break;
                            case "BYDAY":
                                // The mask is rebuilt from this BYDAY value alone rather than
                                // added to an earlier one.
                                this.DayOfWeekMask = 0;

                                // Monthlyの場合はOutlook側はNthにしなくてはならない
                                if (this.RecurrenceType == Interop.OlRecurrenceType.olRecursMonthly) {
                                    // This switch to MonthNth only happens if FREQ=MONTHLY was
                                    // read earlier in the same rule. If BYDAY comes first, the
                                    // type is not monthly yet here, and a later FREQ sets plain
                                    // Monthly.
                                    this.RecurrenceType = Interop.OlRecurrenceType.olRecursMonthNth;
                                }

                                foreach (string entry in keyValue[1].Split(new char[] { ',' })) {
                                    var day = entry;
                                    if (this.RecurrenceType == Interop.OlRecurrenceType.olRecursMonthNth) {
                                        // For monthly-by-weekday, the prefix is the ordinal. For
                                        // example, "2TU" gives Instance 2, and "-1FR" gives -1.
                                        // Every listed day with a prefix overwrites Instance, so
                                        // the last one wins; a plain day leaves it as it is.
                                        if (entry.Length > 2) this.Instance = int.Parse(entry.Substring(0, entry.Length - 2));
                                        day = entry.Substring(entry.Length - 2);
                                    }

                                    // Outside MonthNth the entry is matched whole, so a prefixed
                                    // day such as "2TU" in a weekly rule falls to the default and
                                    // throws.
                                    switch (day) {
                                        case "MO":
                                            this.DayOfWeekMask |= Interop.OlDaysOfWeek.olMonday;
                                            break;
                                        case "TU":
                                            this.DayOfWeekMask |= Interop.OlDaysOfWeek.olTuesday;
                                            break;
                                        case "WE":
                                            this.DayOfWeekMask |= Interop.OlDaysOfWeek.olWednesday;
                                            break;
                                        case "TH":
                                            this.DayOfWeekMask |= Interop.OlDaysOfWeek.olThursday;
                                            break;
                                        case "FR":
                                            this.DayOfWeekMask |= Interop.OlDaysOfWeek.olFriday;
                                            break;
                                        case "SA":
                                            this.DayOfWeekMask |= Interop.OlDaysOfWeek.olSaturday;
                                            break;
                                        case "SU":
                                            this.DayOfWeekMask |= Interop.OlDaysOfWeek.olSunday;
                                            break;
                                        default:
                                            throw new ApplicationException("Unkown BYDAY Data " + entry);
                                    }
                                }
                                break;
                            case "INTERVAL":
                                this.Interval = int.Parse(keyValue[1]);
                                break;
                            case "COUNT":
                                // Going through the Occurrences setter also clears any end date
                                // set by an earlier UNTIL in the same rule.
                                this.Occurrences = int.Parse(keyValue[1]);
                                this.NoEndDate = false;
                                break;
                            case "UNTIL":
                                try
                                {
                                    // ICalParser gives a string that DateTime.Parse reads, and the
                                    // setter then clears any earlier COUNT. A failure in either
                                    // step is rethrown with the key and raw value attached.
                                    this.PatternEndDate = DateTime.Parse(ICalParser.ParseDateTime(keyValue[1]));
                                    this.NoEndDate = false;
                                }
                                catch (Exception e)
                                {
                                    throw new ApplicationException(
                                        string.Format("Data was data[0]={0}, data[1]={1}"
                                        , keyValue[0], keyValue[1]), e);
                                }
                                break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Outlookの設定を覚えさせる
        /// </summary>
        /// <param name="target"></param>
        public override void Read(RecurrenceBase target)
        {
            // The base copy covers type, mask, interval, instance, start date and exceptions, but
            // not the end condition, which is set below.
            base.Read(target);

            // Only the end date is taken from the source; its Occurrences is not copied, and
            // zeroing the count first leaves the date as the only end condition. When the source
            // has no end, any count or date already held here stays in place and only NoEndDate
            // changes.
            if (!target.NoEndDate)
            {
                this.Occurrences = 0;
                this.PatternEndDate = target.PatternEndDate;
            }
            this.NoEndDate = target.NoEndDate;
        }

        /// <summary>
        /// 設定が同じか
        /// </summary>
        /// <param name="target"></param>
        /// <returns></returns>
        public override bool IsSame(RecurrenceBase target)
        {
            // The base check already requires equal NoEndDate, so past this point both sides agree
            // on whether the pattern ends.
            var result = base.IsSame(target);
            if (result)
            {
                if (this.NoEndDate)
                {
                    // 無期限は同じ
                    return result;
                }
                else
                {
                    // A count, when set, decides the match on its own. For example, 10 against 10
                    // is the same, while 10 against a target count of 0 is not, whatever the
                    // target's end date.
                    if (this.Occurrences != 0)
                    {
                        return (this.Occurrences == target.Occurrences);
                    }
                    else
                    {
                        // Reached only when NoEndDate is false and neither a count nor an end date
                        // is set, a state this comparison treats as an error.
                        if (DateTime.MinValue != this.PatternEndDate)
                        {
                            return (this.PatternEndDate == target.PatternEndDate);
                        }
                        else
                        {
                            throw new ApplicationException("NoEndDate is unkown.");
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// GoogleCalendarが持つ繰り返しオプションを作る
        /// </summary>
        /// <returns></returns>
        public string GetString()
        {
            // Builds the parts in a fixed order (FREQ, BYDAY, INTERVAL, then COUNT or UNTIL) and
            // joins them with ";" after "RRULE:". For Weekly, interval 2, Monday|Wednesday and 5
            // occurrences the result is "RRULE:FREQ=WEEKLY;BYDAY=MO,WE;INTERVAL=2;COUNT=5".
            var outs = new List<string>();

            // もろもろ取得
            string part = "FREQ=";
            // Both monthly variants map to MONTHLY and both yearly variants to YEARLY; the
            // by-weekday form is carried only by the BYDAY part below. Any other type throws.
            switch (this.RecurrenceType)
            {
                case Interop.OlRecurrenceType.olRecursDaily:
                    part += "DAILY";
                    break;
                case Interop.OlRecurrenceType.olRecursWeekly:
                    part += "WEEKLY";
                    break;
                case Interop.OlRecurrenceType.olRecursMonthNth:
                    part += "MONTHLY";
                    break;
                case Interop.OlRecurrenceType.olRecursMonthly:
                    part += "MONTHLY";
                    break;
                case Interop.OlRecurrenceType.olRecursYearNth:
                    part += "YEARLY";
                    break;
                case Interop.OlRecurrenceType.olRecursYearly:
                    part += "YEARLY";
                    break;
                default:
                    throw new ApplicationException("Unkown RecurrenceType" + RecurrenceType);
            }
            outs.Add(part);

            // 曜日と第何の設定。
            if (this.DayOfWeekMask != 0)
            {
                part = "BYDAY=";
                var days = new List<string>();
                // Each enum value is tested against the mask on its own, so a mask holding several
                // days yields one code per day, in the enum's value order.
                foreach (Interop.OlDaysOfWeek val in Enum.GetValues(typeof(Interop.OlDaysOfWeek)))
                {
                    if ((this.DayOfWeekMask & val) == val)
                    {
                        string day = string.Empty;
                        switch (val)
                        {
                            case Interop.OlDaysOfWeek.olMonday:
                                day = "MO";
                                break;
                            case Interop.OlDaysOfWeek.olTuesday:
                                day = "TU";
                                break;
                            case Interop.OlDaysOfWeek.olWednesday:
                                day = "WE";
                                break;
                            case Interop.OlDaysOfWeek.olThursday:
                                day = "TH";
                                break;
                            case Interop.OlDaysOfWeek.olFriday:
                                day = "FR";
                                break;
                            case Interop.OlDaysOfWeek.olSaturday:
                                day = "SA";
                                break;
                            case Interop.OlDaysOfWeek.olSunday:
                                day = "SU";
                                break;
                            default:
                                throw new ApplicationException("Unkown DayOfWeekMask Data " + this.DayOfWeekMask);
                        }

                        // 第何とくっつける
                        if (this.RecurrenceType == Interop.OlRecurrenceType.olRecursMonthNth)
                        {
                            // In MonthNth the same ordinal is prefixed to every listed day. For
                            // example, Instance 2 with Tuesday gives "2TU" and Instance -1 with
                            // Friday gives "-1FR", the form the constructor parses.
                            day = this.Instance + day;
                        }

                        days.Add(day);
                    }
                }
                part += string.Join(",", days);
                outs.Add(part);
            }

            // Interval
            if (this.Interval > 1)
            {
                // An interval of 1 is left out, and so is any value of 0 or below.
                part = "INTERVAL=" + this.Interval;
                outs.Add(part);
            }

            // 無制限じゃない場合
            if (!this.NoEndDate)
            {
                // 指定回数
                if (this.Occurrences != 0)
                {
                    // A count takes precedence, and UNTIL is written only when the count is 0 and
                    // an end date is set. With neither set, no end key appears even though
                    // NoEndDate is false.
                    part = "COUNT=" + this.Occurrences;
                    outs.Add(part);
                }
                else {
                    if (DateTime.MinValue != this.PatternEndDate)
                    {
                        // Only the date part is written, in yyyyMMdd form; the time of day is
                        // dropped.
                        part = "UNTIL=" + this.PatternEndDate.ToString("yyyyMMdd");
                        outs.Add(part);
                    }
                }
            }

            return "RRULE:" + string.Join(";", outs);
        }
    }
}
