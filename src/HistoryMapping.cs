/*
 * Converts interop transfer records into history entries, and builds sentence strings that name a
 * folder and an item when a move meets an existing item.
 */
using System;
using SimplyFile.History;
using SimplyFile.Interop;

internal static class HistoryMapping
{
	internal static Entry MapTransfer(EntryTransfer transfer)
	{
		// Entry and message dates arrive as Windows file times (100-nanosecond ticks since 1601)
		// and become UTC DateTimes; the other fields are assigned directly.
		Entry entry = new Entry()
		{
			EntryDate = DateTime.FromFileTimeUtc(transfer.EntryDate),
			MessageDate = DateTime.FromFileTimeUtc(transfer.MessageDate),
			EntryType = transfer.EntryType,
			SenderName = transfer.SenderName,
			SenderEmail = transfer.SenderEmail,
			ToLine = transfer.ToLine,
			CcLine = transfer.CcLine,
			Subject = transfer.Subject,
			FolderPath = transfer.FolderPath,
			FolderId = transfer.FolderId,
			StoreId = transfer.StoreId,
			OrigFolderPath = transfer.OrigFolderPath,
			OrigFolderId = transfer.OrigFolderId,
			MessageId = transfer.MessageId
		};

		// Stores the machine's UTC offset in minutes as it stands at mapping time, not at the
		// message date; for example, UTC+05:30 gives 330.
		TimeSpan utcOffset = TimeZone.CurrentTimeZone.GetUtcOffset(DateTime.Now);
		entry.TimeZoneOffset = Convert.ToInt32(utcOffset.TotalMinutes);

		return entry;
	}

	internal static string BuildMoveConflictKey(string folderName, string itemName)
	{
		return "When moving this message to the folder \"" + folderName
			+ "\", there was already an item in the folder named \"" + itemName;
	}

	internal static string BuildFolderConflictKey(string folderName, string itemName)
	{
		return "When moving this message, this folder \"" + folderName
			+ "\", there was already an item in the folder named \"" + itemName;
	}
}
