// Tests of PimSync: iCal files with repeated UIDs, a sync database
// with a time that cannot be read, and an event written again after it was deleted in the PIM.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using Xunit;

namespace PimSync.Tests
{
	public partial class PimSyncTests
	{
		/// <summary>
		/// Both the weekly series and the to-do appear twice with the same UID, and each table is
		/// expected to hold a single key per UID: "r-1" among the events and "t-1" among the
		/// to-dos.
		/// </summary>
		[Fact]
		public void ICalEntriesSharingAUidAreReadOnce()
		{
			string ics = Path.Combine(folder, "calendar.ics");
			// The dates are written without a time zone, so the event starts three days from today
			// at 18:00 in local time.
			string day = DateTime.Today.AddDays(3).ToString("yyyyMMdd");
			string series = "BEGIN:VEVENT\r\nUID:r-1\r\nSUMMARY:Choir\r\nDTSTART:" + day + "T180000\r\nDTEND:" + day + "T190000\r\nRRULE:FREQ=WEEKLY\r\nEND:VEVENT\r\n";
			string todo = "BEGIN:VTODO\r\nUID:t-1\r\nSUMMARY:Order chalk\r\nEND:VTODO\r\n";
			// Each VEVENT and VTODO block is concatenated twice before END:VCALENDAR. This gives
			// the reader two complete entries for every UID.
			File.WriteAllText(ics, "BEGIN:VCALENDAR\r\nVERSION:2.0\r\n" + series + series + todo + todo + "END:VCALENDAR\r\n");

			IcalClass file = new IcalClass(ics);

			Assert.Equal(new object[] { "r-1" }, file.GetAllIcalEventEntriesHashtable().Keys.Cast<object>());
			Assert.Equal(new object[] { "t-1" }, file.GetAllIcalTodosHashtable().Keys.Cast<object>());
		}

		/// <summary>
		/// Under en-US the first time, "1/2/2026 10:00:00 AM", parses in the current culture, while
		/// "31.12.2025 10:00:00" cannot, because there is no month 31. Both pairs must still be
		/// read back, as "1:p1" and "2:p2".
		/// </summary>
		[Fact]
		public void ASyncDatabaseWithATimeOfAnotherCultureKeepsItsPairs()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US");
			try
			{
				// {0} fills both the server id and the PIM id after its "p" prefix, and {1} is the
				// server creation time written exactly as given.
				string entry = "<SyncEntry><CreatedUserLogin>" + Login + "</CreatedUserLogin><SyncItemType>1</SyncItemType><ServerLogin>" + Login + "</ServerLogin><ServerEntryId>{0}</ServerEntryId><ServerCreationTime>{1}</ServerCreationTime><PIMEntryId>p{0}</PIMEntryId></SyncEntry>\r\n";
				File.WriteAllText(Path.Combine(folder, "pimsync_entries_" + Login + ".xml"), "<AllEntries>\r\n" + string.Format(entry, "1", "1/2/2026 10:00:00 AM") + string.Format(entry, "2", "31.12.2025 10:00:00") + "</AllEntries>\r\n");
				// SetPathToDataBaseFile is called after the file is written so the store reads
				// this per-login file.
				XMLStore.SetPathToDataBaseFile();

				Assert.Equal(new[] { "1:p1", "2:p2" }, new XMLStore().ReadAllEntriesForObjectTypeAndLogin(SyncObjectType.CalendarEntry, Login).Select(r => r.ServerEntryId + ":" + r.PIMEntryId));
			}
			finally
			{
				// The culture is restored in finally so that later tests on this thread see the
				// culture they started with, even when an assertion fails.
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void AnEventDeletedInThePimAndWrittenThereAgainKeepsItsPair()
		{
			string ics = Path.Combine(folder, "calendar.ics");
			// The calendar holds no VEVENT, so the event that was paired before is missing from
			// the PIM.
			File.WriteAllText(ics, "BEGIN:VCALENDAR\r\nVERSION:2.0\r\nEND:VCALENDAR\r\n");
			XMLStore.SetPathToDataBaseFile();
			string time = new DateTime(2026, 1, 1).ToString();
			// The database already holds the pair 1 <-> tb-1, and the time strings are formatted
			// in the current culture.
			new XMLStore().InsertSyncEntry(Login, SyncObjectType.CalendarEntry, Login, "1", time, time, "tb-1", time, time);
			CalendarEntry entry = new CalendarEntry { EntryId = "1", Uid = "tb-1", Title = "Dentist", StartDate = DateTime.Today.AddDays(3).AddHours(9), EndDate = DateTime.Today.AddDays(3).AddHours(10) };
			entry.CreatedData = entry.ModifiedData = new PimSyncData { Date = new DateTime(2026, 1, 1) };
			// The object is marked as deleted in the PIM earlier but is to be written to the PIM
			// again under its old PIM id.
			SingleSyncObject deletedInPim = new SingleSyncObject(entry) { ServerLogin = Login, ServerEntryId = "1", PIMEntryId = "tb-1", DeletedOnPIMBefore = true, ActualSyncMode = SyncMode.WriteToPIM };

			// One entry is expected to be written.
			Assert.Equal(1, new IcalClass(ics).CreateNewIcalEventEntries(new List<SingleSyncObject> { deletedInPim }));

			Assert.Contains("UID:tb-1", File.ReadAllText(ics));
			// The rewrite keeps exactly one pair with the same ids. It does not add a second
			// record, and it does not drop the old one.
			Assert.Equal(new[] { "1:tb-1" }, new XMLStore().ReadAllEntriesForObjectTypeAndLogin(SyncObjectType.CalendarEntry, Login).Select(r => r.ServerEntryId + ":" + r.PIMEntryId));
		}
	}
}
