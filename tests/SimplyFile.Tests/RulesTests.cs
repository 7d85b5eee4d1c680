/*
 * Checks pure rules with no side effects: CSV escaping of values, the reading of FILETIME values
 * as UTC, and the week, month and year bounds used by the date filters.
 */
using System;
using System.Globalization;
using SimplyFile.Interop;
using Xunit;

public class RulesTests
{
    [Fact]
    public void CsvQuotesSpecialCharactersAndGuardsFormulas()
    {
        CsvRowBuilder row = new CsvRowBuilder();
        row.AddValue("a, b");
        row.AddValue("say \"hi\"");
        row.AddValue("line\nbreak");
        row.AddValue("=SUM(A1)");
        row.AddValue("-");
        row.AddValue(null);
        row.AddValue(new DateTime(2026, 1, 2, 3, 4, 5));

        // The expected row shows that fields with a comma, a quote or a newline are quoted, with
        // inner quotes doubled; a leading "=" gets a tab prefix while a lone "-" is left as is;
        // null becomes an empty field; and dates use yyyy-MM-dd HH:mm:ss.
        Assert.Equal("\"a, b\",\"say \"\"hi\"\"\",\"line\nbreak\",\t=SUM(A1),-,,2026-01-02 03:04:05", row.Build());
    }

    [Fact]
    public void MapTransferReadsFileTimesAsUtc()
    {
        DateTime filed = new DateTime(2026, 12, 11, 9, 30, 0, DateTimeKind.Utc);
        DateTime sent = new DateTime(2026, 12, 10, 23, 59, 59, DateTimeKind.Utc);

        var entry = HistoryMapping.MapTransfer(new EntryTransfer { EntryDate = filed.ToFileTimeUtc(), MessageDate = sent.ToFileTimeUtc() });

        Assert.Equal(filed, entry.EntryDate);
        Assert.Equal(DateTimeKind.Utc, entry.EntryDate.Kind);
        Assert.Equal(sent, entry.MessageDate);
        // EntryDateLocal must equal the UTC filing time converted to local time, so the result
        // depends on the machine's time zone in a controlled way.
        Assert.Equal(filed.ToLocalTime(), entry.EntryDateLocal);
    }

    [Fact]
    public void WeekStartsOnTheCulturesFirstDay()
    {
        CultureInfo culture = CultureInfo.CurrentCulture;
        // CurrentCulture is global to the thread, so it is restored in finally to keep it from
        // leaking into other tests.
        try
        {
            CultureInfo.CurrentCulture = new CultureInfo("en-US");
            // 13 December 2026 is a Sunday, so under en-US, where weeks start on Sunday, the week
            // starts that same day; the previous week from Saturday the 12th starts on 29
            // November.
            Assert.Equal(new DateTime(2026, 12, 13), DateRangeHelpers.WeekStart(new DateTime(2026, 12, 13, 18, 0, 0)));
            Assert.Equal(new DateTime(2026, 11, 29), DateRangeHelpers.StartOfPreviousWeek(new DateTime(2026, 12, 12, 18, 0, 0)));

            CultureInfo.CurrentCulture = new CultureInfo("fr-FR");
            // Under fr-FR, weeks start on Monday, so Sunday the 13th belongs to the week of 7
            // December and the next week starts on the 14th.
            Assert.Equal(new DateTime(2026, 12, 7), DateRangeHelpers.WeekStart(new DateTime(2026, 12, 13, 18, 0, 0)));
            Assert.Equal(new DateTime(2026, 12, 14), DateRangeHelpers.StartOfNextWeek(new DateTime(2026, 12, 13, 18, 0, 0)));
        }
        finally
        {
            CultureInfo.CurrentCulture = culture;
        }
    }

    [Fact]
    public void MonthAndYearBoundsCrossTheirEdges()
    {
        DateTime newYearsEve = new DateTime(2026, 12, 31, 23, 30, 0);
        DateTime march31 = new DateTime(2027, 3, 31, 12, 0, 0);

        Assert.Equal(new DateTime(2027, 1, 1), DateRangeHelpers.NextDay(newYearsEve));
        Assert.Equal(new DateTime(2027, 1, 1), DateRangeHelpers.StartOfNextMonth(newYearsEve));
        Assert.Equal(new DateTime(2026, 12, 1), DateRangeHelpers.StartOfCurrentMonth(newYearsEve));
        // Starting from 31 March, the previous month gives 1 February with no overflow past
        // February's last day, and every bound drops the time of day.
        Assert.Equal(new DateTime(2027, 2, 1), DateRangeHelpers.StartOfPreviousMonth(march31));
        Assert.Equal(new DateTime(2027, 3, 1), DateRangeHelpers.StartOfCurrentMonth(march31));
        Assert.Equal(new DateTime(2026, 1, 1), DateRangeHelpers.StartOfPreviousYear(march31));
        Assert.Equal(new DateTime(2027, 1, 1), DateRangeHelpers.StartOfCurrentYear(march31));
        Assert.Equal(new DateTime(2028, 1, 1), DateRangeHelpers.StartOfNextYear(march31));
    }
}
