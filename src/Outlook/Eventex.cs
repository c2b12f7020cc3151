/*
 * Wraps an Outlook AppointmentItem as an EventExBase so the sync code can read and write its
 * fields, recurrence and exceptions. Getters and setters forward to the COM item and translate the
 * initDate value to and from default(DateTime). Changing all-day, start or end on a recurrence
 * master first clears its pattern. Update saves the item and then replays each recorded exception
 * onto its occurrence. Dispose releases the COM item and the recurrence wrapper.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;
using log4net;
using Microsoft.Office.Interop.Outlook;
using LibGoogleTool;

namespace gCalendarSync.Outlook
{
	public class Eventex : EventExBase, IDisposable
	{
		private static readonly ILog logger = LogManager.GetLogger(System.Reflection.MethodBase.GetCurrentMethod().DeclaringType);

		/// <summary>スケジュールのオブジェクト</summary>
		public AppointmentItem item;
		private static System.DateTime initDate = new DateTime(4501, 1, 1);
		private bool isRecurring;

		/// <summary>
		///    AppointmentItemからイベントを作成するクラスのインスタンスを初期化します。
		/// </summary>
		/// <param name="myItem">解析を行うスケジュールのオブジェクト</param>
		public Eventex(AppointmentItem myItem)
		{
			this.item = myItem;

			// Only a recurrence master loads its pattern; occurrences and single items keep
			// isRecurring false and no Recurrence.
			if (this.IsRecurrenceMaster)
			{
				this.IsRecurring = this.item.IsRecurring;
			}
		}

		public void Dispose()
		{
			// Recurrence is disposed before the item it came from. item is then set to null, so a
			// second Dispose skips it, but any property access afterwards throws
			// NullReferenceException.
			if (this.Recurrence != null)
			{
				((Recurrence)this.Recurrence).Dispose();
			}

			if (item != null)
			{
				if (Marshal.IsComObject(item)) Marshal.ReleaseComObject(item);
				item = null;
			}
		}

		// --- プロパティの定義 ---

		public override String Subject
		{
			set
			{
				this.item.Subject = value;
			}
			get
			{
				return this.item.Subject;
			}
		}

		public override String Body
		{
			set
			{
				this.item.Body = value;
			}
			get
			{
				return this.item.Body;
			}
		}


		public override String Location
		{
			set
			{
				this.item.Location = value;
			}
			get
			{
				return item.Location;
			}
		}

		public override bool AllDayEvent
		{
			set
			{
				// Comparing first means the recurrence pattern is cleared only when the value
				// really changes.
				if (this.item.AllDayEvent != value)
				{
					if (this.IsRecurrenceMaster)
					{
						this.item.ClearRecurrencePattern();	// これしないと何回も途中終了リトライしたら、InvalidRecurrencePattern で落ちるときがある
					}
					this.item.AllDayEvent = value;
				}
			}
			get
			{
				return this.item.AllDayEvent;
			}
		}

		public override DateTime StartTime
		{
			set
			{
				// Both sides are compared in Outlook form, so setting default(DateTime) on an item
				// whose start already equals initDate changes nothing.
				if (this.item.Start != parseDateTimeForSet(value))
				{
					if (this.IsRecurrenceMaster)
					{
						this.item.ClearRecurrencePattern();	// これしないと何回も途中終了リトライしたら、InvalidRecurrencePattern で落ちるときがある
					}
					this.item.Start = parseDateTimeForSet(value);
				}
			}
			get
			{
				return Eventex.parseDateTimeForGet(this.item.Start);
			}
		}

		public override DateTime EndTime
		{
			set
			{
				if (this.item.End != Eventex.parseDateTimeForSet(value))
				{
					if (this.IsRecurrenceMaster)
					{
						this.item.ClearRecurrencePattern();	// これしないと何回も途中終了リトライしたら、InvalidRecurrencePattern で落ちるときがある
					}
					this.item.End = Eventex.parseDateTimeForSet(value);
				}
			}
			get
			{
				return Eventex.parseDateTimeForGet(this.item.End);
			}
		}


		/// <summary>
		/// イベントが予定表の繰り返し予定かどうかを判定する値を取得し
		/// 判定する値を設定します。
		/// </summary>
		public override bool IsRecurring
		{
			set
			{
				if (value)
				{
					// Setting true reads the live pattern from the item and replaces any
					// Recurrence already held; setting false drops the reference without disposing
					// it.
					this.Recurrence = new Recurrence(this.item.GetRecurrencePattern());
				}
				else
				{
					this.Recurrence = null;
				}
				this.isRecurring = value;
			}
			get
			{
				return this.isRecurring;
			}
		}



		/// <summary>
		/// 一意識別子を取得します。
		/// </summary>
		public override String EntryID
		{
			get
			{
				return this.item.EntryID;
			}
		}

		/// <summary>
		/// 最後に変更された日付と時刻を取得します。
		/// </summary>
		public override DateTime LastModificationTime
		{
			get
			{
				// Returns the newer of the master's time and the latest non-deleted exception,
				// ignoring deleted exceptions. For example, a master changed at 10:00 and an
				// exception edited at 11:30 give 11:30.
				if (this.IsRecurring)
				{
					var exceptionList = this.Recurrence.Exceptions.List.Where(a => !a.Deleted);
					if (exceptionList.Count() > 0)
					{
						// exceptionの方が新しい場合
						var exceptionMax = exceptionList.Max(a => a.Event.LastModificationTime);
						if (exceptionMax > this.item.LastModificationTime)
						{
							return parseDateTimeForGet(exceptionMax);
						}
					}
				}

				return parseDateTimeForGet(this.item.LastModificationTime);	
			}
		}

		/// <summary>
		/// 予定表の繰り返しアイテムの基本オブジェクトかどうかを判定する値を取得します。
		/// </summary>
		public override bool IsRecurrenceMaster
		{
			get
			{
				if (this.item.RecurrenceState == OlRecurrenceState.olApptMaster)
				{
					return true;
				}
				
				return false;
			}

			set
			{
				// Whether an item is a master comes only from RecurrenceState, so setting it is
				// rejected.
				throw new ApplicationException("IsRecurrenceException can not set.");
			}
		}


		/// <summary>
		/// itemの設定情報を保存します。
		/// </summary>
		public override void Update()
		{
			try
			{
				// The master is saved before its pattern is read for the exceptions, and saved
				// again after the loop.
				this.item.Save();

				if (this.IsRecurring)
				{
					var wkPattern = this.item.GetRecurrencePattern();

					// 繰り返し毎の処理(イベント情報)
					foreach (var v in this.Recurrence.Exceptions.List)
					{
						var wkInstance = wkPattern.GetOccurrence(v.OriginalDate);
						if (v.Deleted)
						{
							wkInstance.Delete();
							if (Marshal.IsComObject(wkInstance)) Marshal.ReleaseComObject(wkInstance);
						}
						else
						{
							var outOccurrence = new Eventex(wkInstance);
							outOccurrence.Read(v.Event);
							outOccurrence.Update();
							outOccurrence.Dispose();
						}
					}

					this.item.Save();
					if (Marshal.IsComObject(wkPattern)) Marshal.ReleaseComObject(wkPattern);
				}
			}
			catch (System.Exception e)
			{
				// Every failure is logged and swallowed, so callers cannot tell from Update
				// whether the save worked.
				logger.Error("Add fail Outlook item " + this.Subject, e);
			}
		}

		/// <summary>
		/// イベントを指定のカレンダーフォルダに移動します。
		/// </summary>
		public void Move(MAPIFolder folder)
		{
			// Move returns the item in its new folder, so the field is replaced; the old reference
			// is not released here.
			this.item = this.item.Move(folder);
		}

		/// <summary>
		/// イベントの削除を行います。
		/// </summary>
		public override void Delete()
		{
			if (this.IsRecurrenceMaster)
			{
				this.item.ClearRecurrencePattern();
			}
			this.item.Delete();
		}



		// --- プロパティの定義 ---

		public bool ReminderSet
		{
			set
			{
				this.item.ReminderSet = value;
			}
			get
			{
				return this.item.ReminderSet;
			}
		}



		// --- メソッドの定義 ---

		/// <summary>
		/// Google Eventから予定を新規作成します。
		/// </summary>
		public static Eventex CreateItem(Google.Eventex target, MAPIFolder cal)
		{
			// The item is filled from the Google event and saved, then moved only if its parent
			// folder differs from cal.
			AppointmentItem item = (AppointmentItem)Outlook.oApp.CreateItem(OlItemType.olAppointmentItem);
			var ret = new Eventex(item);
			ret.Read(target);
			ret.Update();

			// Outlook側は全イベントをGetで取得するので新規登録時にカレンダーが違うと一度登録してしますと
			// 以後取得不可能になります。
			if (((MAPIFolder)ret.item.Parent).FolderPath != cal.FolderPath)
			{
				ret.Move(cal);
			}

			return ret;
		}


		/// <summary>
		/// 拡張用のスケジュール日付を内部用に変更
		/// </summary>
		private static DateTime parseDateTimeForGet(System.DateTime target)
		{
			if (target == Eventex.initDate)
			{
				return new DateTime();
			}
			else
			{
				return target;
			}
		}

		/// <summary>
		/// 拡張用のスケジュール日付を拡張用に変更
		/// </summary>
		private static DateTime parseDateTimeForSet(System.DateTime target)
		{
			// default(DateTime) is written as initDate; any other value passes through unchanged.
			if (target == new DateTime())
			{
				return Eventex.initDate;
			}
			else
			{
				return target;
			}
		}
	}
}
