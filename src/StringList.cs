/*
 * Wraps a string list for IMigrationSource. GetItems returns the live list that callers fill,
 * ItemCount gives its size, and SkipItems yields the entries after the first skip.
 */
using System.Collections.Generic;
using System.Linq;

internal sealed class StringList : IMigrationSource
{
    private readonly IList<string> _entries = new List<string>();

    internal IList<string> GetItems()
    {
        return _entries;
    }

    public int ItemCount() => GetItems().Count;

    public IEnumerable<string> SkipItems(int skip)
    {
        return GetItems().Skip(skip);
    }
}
