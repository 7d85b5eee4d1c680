/*
 * Returns fixed strings by integer id from a static table that is built once and never changed.
 */
using System.Collections.Generic;

internal static class ResourceStrings
{
    private static readonly Dictionary<int, string> s_strings = new Dictionary<int, string>
    {
        { -1292008149, "," },
        { -1292008157, "yyyy-MM-dd HH:mm:ss" },
        { -1292008500, "Date,Sender,Subject,Folder,To" },
        { -1292008461, "HistoryLog" },
        { -1292008551, "history.csv" }
    };

    internal static string Lookup(int id)
    {
        // The dictionary indexer throws KeyNotFoundException for any id not in the table.
        return s_strings[id];
    }
}
