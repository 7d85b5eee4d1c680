/*
 * A thin static entry point over the history feature. Saving and loading entries go straight to
 * HistoryStorage, and ShowHistoryWindow shows a modal HistoryWindow owned by a native parent
 * handle.
 */
using System;
using System.Collections.Generic;
using SimplyFile.History;
using SimplyFile.History.UI;

internal sealed class HistoryFacade
{
    internal static void SaveEntry(Entry historyEntry)
    {
        HistoryStorage.WriteEntry(historyEntry);
    }

    internal static void ShowHistoryWindow(
                                        nint parent,
                                        bool search,
                                        ref string userCommand)
    {
        HistoryWindow w = new(search);
        System.Windows.Interop.WindowInteropHelper helper = new(w)
        {
            Owner = parent
        };
        _ = w.ShowDialog();
        userCommand = w.UserCommand;
        // Keeps the interop helper that set the owner reachable until the dialog has closed and
        // its UserCommand has been read.
        GC.KeepAlive(helper);
    }

    internal static IList<Entry> LoadEntries()
    {
        return HistoryStorage.GetEntries();
    }
}
