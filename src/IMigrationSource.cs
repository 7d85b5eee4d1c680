/*
 * Contract for a source that reports how many string items it has and yields them after skipping a
 * given count.
 */
using System.Collections.Generic;

internal interface IMigrationSource
{
    int ItemCount();

    IEnumerable<string> SkipItems(int skip);
}
