/*
 * Stores history entries in a "history" table through connections from AppDatabase.OpenConnection.
 * WriteEntry inserts one row with parameters, and GetEntries reads every row back, newest date
 * first. Each call opens and disposes its own connection and command, so nothing is shared between
 * calls. Columns are read by position, so the SELECT list and the reader indexes in GetEntries
 * must change together.
 */
using SimplyFile.History;
using System.Collections.Generic;
using System.Data;

internal sealed class HistoryStorage
{
    /// <summary>
    /// Each call inserts a new row, so saving the same Entry twice stores two rows.
    /// </summary>
    internal static void WriteEntry(Entry historyEntry)
    {
        using (IDbConnection cnxn = AppDatabase.OpenConnection())
        using (IDbCommand cmd = cnxn.CreateCommand())
        {
            cmd.CommandText = "INSERT INTO history ( "
                                    + "entry_date, "
                                    + "message_date, "
                                    + "entry_type, "
                                    + "sender_name, "
                                    + "sender_email, "
                                    + "to_line, "
                                    + "cc_line, "
                                    + "subject, "
                                    + "folder_path, "
                                    + "folder_id, "
                                    + "orig_folder_path, "
                                    + "orig_folder_id, "
                                    + "store_id, "
                                    + "message_id, "
                                    + "time_zone_offset "
                                + ") VALUES ( "
                                    + "@entry_date, "
                                    + "@message_date, "
                                    + "@entry_type, "
                                    + "@sender_name, "
                                    + "@sender_email, "
                                    + "@to_line, "
                                    + "@cc_line, "
                                    + "@subject, "
                                    + "@folder_path, "
                                    + "@folder_id, "
                                    + "@orig_folder_path, "
                                    + "@orig_folder_id, "
                                    + "@store_id, "
                                    + "@message_id, "
                                    + "@time_zone_offset "
                                + ")";
            // Each @ placeholder above has one AddParameter call here. A new column needs an entry
            // in the column list, the VALUES list and this block.
            cmd.AddParameter("entry_date", historyEntry.EntryDate);
            cmd.AddParameter("message_date", historyEntry.MessageDate);
            cmd.AddParameter("entry_type", historyEntry.EntryType);
            cmd.AddParameter("sender_name", historyEntry.SenderName);
            cmd.AddParameter("sender_email", historyEntry.SenderEmail);
            cmd.AddParameter("to_line", historyEntry.ToLine);
            cmd.AddParameter("cc_line", historyEntry.CcLine);
            cmd.AddParameter("subject", historyEntry.Subject);
            cmd.AddParameter("folder_path", historyEntry.FolderPath);
            cmd.AddParameter("folder_id", historyEntry.FolderId);
            cmd.AddParameter("store_id", historyEntry.StoreId);
            cmd.AddParameter("orig_folder_path", historyEntry.OrigFolderPath);
            cmd.AddParameter("orig_folder_id", historyEntry.OrigFolderId);
            cmd.AddParameter("message_id", historyEntry.MessageId);
            cmd.AddParameter("time_zone_offset", historyEntry.TimeZoneOffset);
            _ = cmd.ExecuteNonQuery();
        }
    }

    internal static IList<Entry> GetEntries()
    {
        List<Entry> entries = new List<Entry>();
        using (IDbConnection cnxn = AppDatabase.OpenConnection())
        using (IDbCommand cmd = cnxn.CreateCommand())
        {
            // julianday(entry_date) sorts by the point in time the date stands for rather than by
            // its stored text. For equal dates, the row with the higher id comes first.
            cmd.CommandText = "SELECT id, entry_date, message_date, entry_type, sender_name, sender_email, to_line, cc_line, subject, "
                                + "folder_path, folder_id, store_id, orig_folder_path, orig_folder_id, message_id, time_zone_offset "
                                + "FROM history ORDER BY julianday(entry_date) DESC, id DESC";
            using (IDataReader reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    // Ordinals follow the SELECT list: 11 is store_id, 12 and 13 are the
                    // orig_folder columns, 15 is time_zone_offset. Text columns use "as string",
                    // so a DBNull or a non-string value becomes null instead of throwing.
                    entries.Add(new Entry()
                    {
                        Id = (int)GetDbValueOrDefault<long>(reader, 0),
                        EntryDate = GetDbDateTime(reader, 1),
                        MessageDate = GetDbDateTime(reader, 2),
                        EntryType = reader[3] as string,
                        SenderName = reader[4] as string,
                        SenderEmail = reader[5] as string,
                        ToLine = reader[6] as string,
                        CcLine = reader[7] as string,
                        Subject = reader[8] as string,
                        FolderPath = reader[9] as string,
                        FolderId = reader[10] as string,
                        StoreId = reader[11] as string,
                        OrigFolderPath = reader[12] as string,
                        OrigFolderId = reader[13] as string,
                        MessageId = reader[14] as string,
                        TimeZoneOffset = GetDbValueOrDefault<int>(reader, 15)
                    });
                }
            }
        }
        return entries;
    }

    /// <summary>
    /// A NULL column yields DateTime.MinValue, so callers see MinValue where no date was stored. A
    /// non-null value must already be a boxed DateTime, or the cast throws InvalidCastException.
    /// </summary>
    private static System.DateTime GetDbDateTime(System.Data.IDataReader reader, int i)
    {
        if (!reader.IsDBNull(i))
        {
            return (System.DateTime)reader[i];
        }
        return System.DateTime.MinValue;
    }

    /// <summary>
    /// Returns default(T), which is 0 for int and long, when the column is NULL. The cast is an
    /// unboxing cast, so the boxed value must be exactly T. An Int64 read as int throws
    /// InvalidCastException rather than converting.
    /// </summary>
    private static T GetDbValueOrDefault<T>(System.Data.IDataReader reader, int i) where T : struct
    {
        return !reader.IsDBNull(i) ? (T)reader[i] : default;
    }
}
