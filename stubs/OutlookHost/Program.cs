// Stand-in for the SimplyFile add-in running inside Outlook (the host, not rebuilt here).
// It does the host's part and no more: each line of standard input is a filed message,
// tab-separated: subject, sender name, sender email, to line, folder path; each is handed
// to the component's start. With --history it opens the history window instead and prints
// the command that comes back (WPF: Windows only, not under Mono).
using System;
using SimplyFile.Interop;

static class Program
{
    static void Main(string[] args)
    {
        HistoryInterop history = new HistoryInterop();
        if (Array.IndexOf(args, "--history") >= 0)
        {
            Console.WriteLine(history.ShowHistory(IntPtr.Zero, true));
            return;
        }

        string line;
        while ((line = Console.ReadLine()) != null)
        {
            string[] fields = line.Split('\t');
            long now = DateTime.UtcNow.ToFileTimeUtc();
            history.SaveEntry(new EntryTransfer
            {
                EntryDate = now,
                MessageDate = now,
                Subject = Field(fields, 0),
                SenderName = Field(fields, 1),
                SenderEmail = Field(fields, 2),
                ToLine = Field(fields, 3),
                FolderPath = Field(fields, 4)
            });
        }
    }

    static string Field(string[] fields, int index)
    {
        return index < fields.Length ? fields[index] : null;
    }
}
