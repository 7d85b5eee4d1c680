/*
 * Builds one CSV line. Each added value is turned into text and gets a leading tab if it starts
 * with =, +, - or @. It is then quoted if it holds a quote, comma, CR or LF. Build joins the
 * stored fields with a separator read from ResourceStrings.
 */
using System;
using System.Collections.Generic;

internal sealed class CsvRowBuilder
{
    private static readonly char[] s_specialCharacters = new[] { '"', '\r', '\n', ',' };
    private static readonly char[] s_atSpecialCharacters = new[] { '=', '+', '-', '@' };
    private readonly List<string> values = new();

    public CsvRowBuilder()
    {
    }

    public void AddValue(object value)
    {
        // The tab is added before quoting, and a tab alone never forces quotes. So "=1" is stored
        // as a tab plus "=1", unquoted, while "a,b" becomes "\"a,b\"".
        values.Add(QuoteIfNeeded(PostProcess(ConvertToString(value))));
    }

    public string Build()
    {
        var separator = ResourceStrings.Lookup(-1292008149);
        return string.Join(separator, values);
    }

    private static string ConvertToString(object value)
    {
        if (value == null)
            return string.Empty;
        if (value is DateTime time)
            return time.ToString(ResourceStrings.Lookup(-1292008157), System.Globalization.CultureInfo.InvariantCulture);
        return value.ToString();
    }

    private static string PostProcess(string value)
    {
        // Values of zero or one character pass through unchanged, so a lone "-" or "=" gets no
        // tab.
        if (value == null || value.Length <= 1)
        {
            return value;
        }

        if (Array.IndexOf(s_atSpecialCharacters, value[0]) != -1)
        {
            return '\t' + value;
        }

        return value;
    }

    private static string QuoteIfNeeded(string value)
    {
        if (!NeedQuotes(value))
        {
            return value;
        }

        return Quote(value);
    }

    private static string Quote(string value)
    {
        // Embedded quotes are doubled inside the wrapping quotes, so say "hi" becomes "say ""hi"""
        // with outer quotes.
        return '"' + value.Replace("\"", "\"\"") + '"';
    }

    private static bool NeedQuotes(string value)
    {
        return !string.IsNullOrEmpty(value)
            && value.IndexOfAny(s_specialCharacters) != -1;
    }
}
