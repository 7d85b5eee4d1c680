/*
 * Runs the interop entry point end to end against the real store, data files and registry. It
 * checks that saved entries come back newest first, that the CSV log is written only when the
 * registry value is set, and that registry settings survive a save and a reload.
 */
using System;
using System.IO;
using Microsoft.Win32;
using SimplyFile.History;
using SimplyFile.Interop;
using Xunit;

public class StartTests
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so each test gets its own HistoryInterop.
    /// </summary>
    readonly HistoryInterop start = new HistoryInterop();

    static EntryTransfer Filed(string subject)
    {
        return new EntryTransfer
        {
            EntryDate = DateTime.UtcNow.ToFileTimeUtc(),
            MessageDate = new DateTime(2026, 12, 10, 8, 15, 30, DateTimeKind.Utc).AddTicks(1234567).ToFileTimeUtc(),
            SenderName = "Ann Lee",
            Subject = subject,
            FolderPath = @"\\Mailbox\Inbox\Budget",
            FolderId = "00F1",
            StoreId = "00A7"
        };
    }

    [Fact]
    public void SavedMessagesComeBackNewestFirst()
    {
        EntryTransfer first = Filed("first");
        EntryTransfer second = Filed("second");
        // The time is truncated to a whole second and then moved forward by one, so both dates lie
        // after any earlier rows; for example, 10:00:00.7 becomes 10:00:01.0, and the second entry
        // gets 10:00:01.5.
        DateTime next = new DateTime(DateTime.UtcNow.Ticks / TimeSpan.TicksPerSecond * TimeSpan.TicksPerSecond, DateTimeKind.Utc).AddSeconds(1);
        first.EntryDate = next.ToFileTimeUtc();
        second.EntryDate = next.AddMilliseconds(500).ToFileTimeUtc();
        start.SaveEntry(first);
        start.SaveEntry(second);

        var entries = HistoryFacade.LoadEntries();

        Entry expected = HistoryMapping.MapTransfer(second);
        // The Id is assigned on save, so it is copied from the loaded row before comparing the
        // rest of the fields.
        expected.Id = entries[0].Id;
        Assert.Equal(expected, entries[0]);
        Assert.Equal("first", entries[1].Subject);
    }

    [Fact]
    public void LogIsWrittenOnlyWhenTheRegistryTurnsItOn()
    {
        string log = AppInfo.GetDataFilePath("history.csv", true);
        File.Delete(log);
        using (RegistryKey key = Registry.CurrentUser.CreateSubKey(@"Software\TechHit\SimplyFileFile"))
        {
            try
            {
                start.SaveEntry(Filed("unlogged"));
                Assert.False(File.Exists(log));

                key.SetValue("HistoryLog", 1, RegistryValueKind.DWord);
                start.SaveEntry(Filed("Re: budget, Q3"));
                start.SaveEntry(Filed("Hello"));

                string[] lines = File.ReadAllLines(log);
                // Expected lines: one header plus one row for each of the two logged saves; the
                // save made before the value was set adds nothing.
                Assert.Equal(3, lines.Length);
                Assert.Equal("Date,Sender,Subject,Folder,To", lines[0]);
                // The subject contains a comma, so it is quoted, and the To column is empty
                // because ToLine is null.
                Assert.EndsWith(@",Ann Lee,""Re: budget, Q3"",\\Mailbox\Inbox\Budget,", lines[1]);
            }
            finally
            {
                // Passing false means no exception is thrown if the value is already gone, so
                // cleanup runs even after an earlier failure.
                key.DeleteValue("HistoryLog", false);
                File.Delete(log);
            }
        }
    }

    [Fact]
    public void RegistrySettingsComeBackInANewInstance()
    {
        RegistrySettings saved = new RegistrySettings();
        saved.SetFolderName("Projects");
        saved.SetMaxRows(250);
        saved.SaveValues();

        // The check relies on RegistrySettings equality: the instance built with true must match
        // the one whose values were saved.
        Assert.Equal(saved, new RegistrySettings(true));
    }
}
