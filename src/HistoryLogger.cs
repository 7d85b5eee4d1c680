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
        var info = new CsvRowBuilder();
        info.AddValue(entry.EntryDateLocal);
        info.AddValue(entry.SenderName);
        info.AddValue(entry.Subject);
        info.AddValue(entry.FolderPath);
        info.AddValue(entry.ToLine);

        return info.Build();
    }

    static string GetHeader()
    {
        return ResourceStrings.Lookup(-1292008500);
    }

    static bool IsEnabled()
    {
        using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software" + AppInfo.FormatSettingsKeyPath()))
        {
            object diag = key?.GetValue(ResourceStrings.Lookup(-1292008461), 0);
            return diag == null
                ? false
                : diag.Equals(1);
        }
    }

    void WriteEntry(Entry entry)
    {
        lock (write_lock)
        {
            var file = new FileInfo(AppInfo.GetDataFilePath(ResourceStrings.Lookup(-1292008551), true));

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
