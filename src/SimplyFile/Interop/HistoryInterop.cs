/*
 * Exposes the two calls the native host makes: one files a message into the history, the other
 * opens the history window and returns the user's choice.
 */
using System;
using SimplyFile.History;

namespace SimplyFile.Interop
{
    // The class that the add-in's native part creates and calls.
    public class HistoryInterop
    {
        public HistoryInterop()
        {
            // Set in the constructor so the names are in place before SaveEntry or ShowHistory use
            // AppInfo.
            AppInfo.SetCompanyName("TechHit");
            AppInfo.SetProductName("SimplyFile");
        }

        public void SaveEntry(EntryTransfer transfer)
        {
            Entry entry = HistoryMapping.MapTransfer(transfer);
            HistoryFacade.SaveEntry(entry);
            // Logging runs only after a successful save; if the save throws, nothing is logged.
            HistoryLogger.LogIfEnabled(entry);
        }

        public string ShowHistory(IntPtr parent, bool search)
        {
            string userCommand = null;
            HistoryFacade.ShowHistoryWindow(parent, search, ref userCommand);
            // The result is whatever the facade leaves in userCommand; it stays null if nothing is
            // set.
            return userCommand;
        }
    }
}
