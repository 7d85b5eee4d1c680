/*
 * Appends history entries as CSV rows to a per-user data file, but only while a registry value
 * under the app's settings key equals 1. Every write goes through one shared instance, whose lock
 * serializes appends. The header row is written only when the file did not exist before the
 * append.
 */
using System;
using System.IO;
using Microsoft.Win32;
using SimplyFile.History;

sealed class HistoryLogger
{
    readonly object write_lock = new object();

    public HistoryLogger()
    {
    }

    static readonly HistoryLogger instance = new HistoryLogger();

    internal static void LogIfEnabled(Entry entry)
    {
        if (IsEnabled())
            instance.WriteEntry(entry);
    }

    static string FormatEntry(Entry entry)
    {
        var row = new CsvRowBuilder();
        row.AddValue(entry.EntryDateLocal);
        row.AddValue(entry.SenderName);
        row.AddValue(entry.Subject);
        row.AddValue(entry.FolderPath);
        row.AddValue(entry.ToLine);

        return row.Build();
    }

    static string GetHeader()
    {
        return ResourceStrings.Lookup(-1292008500);
    }

    static bool IsEnabled()
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software" + AppInfo.FormatSettingsKeyPath()))
        {
            // A missing key gives null and a missing value gives the default 0. The stored value
            // must box to the integer 1, so a string "1" does not enable logging.
            object value = key?.GetValue(ResourceStrings.Lookup(-1292008461), 0);
            return value == null
                ? false
                : value.Equals(1);
        }
    }

    void WriteEntry(Entry entry)
    {
        lock (write_lock)
        {
            var file = new FileInfo(AppInfo.GetDataFilePath(ResourceStrings.Lookup(-1292008551), true));

            // This is checked before AppendText, which creates the file, so a new file gets the
            // header as its first line.
            bool exists = file.Exists;

            using (StreamWriter stream = file.AppendText())
            {
                if (!exists)
                    stream.WriteLine(GetHeader());
                stream.WriteLine(FormatEntry(entry));
            }
        }
    }
}
