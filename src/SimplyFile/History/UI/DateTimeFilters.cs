/*
 * Provides functions that map a reference date to day, week, month and year boundaries at
 * midnight, plus a DateFilter that pairs a label with start and end functions and a flag. Each
 * helper has the Func<DateTime, DateTime> shape, so it can be passed directly as a filter's start
 * or end. Range pairs such as StartOfWeek and StartOfNextWeek share a boundary, with one range
 * ending where the next begins.
 */
using System;
using System.Globalization;

internal static class DateRangeHelpers
{
    /// <summary>
    /// Drops the time of day, and the result has Kind Unspecified whatever the input's Kind.
    /// </summary>
    internal static DateTime TruncateToDay(DateTime dt)
    {
        return new DateTime(dt.Year, dt.Month, dt.Day);
    }

    internal static DateTime StartOfNextDay(DateTime dt)
    {
        return TruncateToDay(dt).AddDays(1);
    }

    internal static DateTime StartOfPreviousDay(DateTime dt)
    {
        return TruncateToDay(dt).AddDays(-1);
    }

    internal static DateTime DayStart(DateTime dt)
    {
        return TruncateToDay(dt);
    }

    internal static DateTime StartOfWeek(DateTime dt)
    {
        DayOfWeek first = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
        // Counts the days back to the culture's first day of the week, and adding 7 keeps the % 7
        // result non-negative. In a Sunday-first culture, Wednesday gives (7+3)%7=3. In a
        // Monday-first culture, Sunday gives (7+(0-1))%7=6.
        int offset = (7 + (dt.DayOfWeek - first)) % 7;
        return TruncateToDay(dt.AddDays(-offset));
    }

    internal static DateTime StartOfNextWeek(DateTime dt)
    {
        return StartOfWeek(dt).AddDays(7);
    }

    internal static DateTime StartOfPreviousWeek(DateTime dt)
    {
        return StartOfWeek(dt).AddDays(-7);
    }

    internal static DateTime WeekStart(DateTime dt)
    {
        return StartOfWeek(dt);
    }

    internal static DateTime StartOfMonth(DateTime dt)
    {
        return new DateTime(dt.Year, dt.Month, 1);
    }

    internal static DateTime StartOfNextMonth(DateTime dt)
    {
        return StartOfMonth(dt).AddMonths(1);
    }

    internal static DateTime StartOfPreviousMonth(DateTime dt)
    {
        return StartOfMonth(dt).AddMonths(-1);
    }

    /// <summary>
    /// Going back one month and forward one month from day 1 yields the same value as StartOfMonth.
    /// </summary>
    internal static DateTime StartOfCurrentMonth(DateTime dt)
    {
        return StartOfPreviousMonth(dt).AddMonths(1);
    }

    internal static DateTime StartOfYear(DateTime dt)
    {
        return new DateTime(dt.Year, 1, 1);
    }

    internal static DateTime StartOfNextYear(DateTime dt)
    {
        return StartOfYear(dt).AddYears(1);
    }

    internal static DateTime StartOfPreviousYear(DateTime dt)
    {
        return StartOfYear(dt).AddYears(-1);
    }

    internal static DateTime StartOfCurrentYear(DateTime dt)
    {
        return StartOfPreviousYear(dt).AddYears(1);
    }

    /// <summary>
    /// Ignores its argument and returns a fixed date, so it still fits the Func shape as a filter
    /// start.
    /// </summary>
    internal static DateTime DefaultStart(DateTime dt)
    {
        return new DateTime(2000, 1, 1);
    }

    internal static DateTime NextDay(DateTime dt)
    {
        return StartOfNextDay(dt);
    }
}

namespace SimplyFile.History.UI
{
    /// <summary>
    /// Start and end are kept unevaluated and handed out by GetStart and GetEnd, so callers apply
    /// them to whatever reference date they choose.
    /// </summary>
    public class DateFilter
    {
        readonly string label;
        readonly Func<DateTime, DateTime> start;
        readonly Func<DateTime, DateTime> end;
        readonly bool ultimateOnly;

        public DateFilter(string label, Func<DateTime, DateTime> start, Func<DateTime, DateTime> end, bool ultimateOnly)
        {
            this.label = label;
            this.start = start;
            this.end = end;
            this.ultimateOnly = ultimateOnly;
        }

        public string Label { get { return label; } }

        internal Func<DateTime, DateTime> GetStart()
        {
            return start;
        }

        internal Func<DateTime, DateTime> GetEnd()
        {
            return end;
        }

        internal bool IsUltimateOnly()
        {
            return ultimateOnly;
        }
    }
}
