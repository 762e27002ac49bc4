using System;
using System.Globalization;

/// <summary>
/// Common functions shared by the pages and the data layer
/// </summary>
public class General
{
    /// <summary>
    /// Reads a date typed as dd/MM/yyyy, or given as yyyy-MM-dd
    /// </summary>
    public static DateTime GetDateTimeFromText(string text)
    {
        return DateTime.ParseExact(text.Trim(), new string[] { "dd/MM/yyyy", "yyyy-MM-dd" }, CultureInfo.InvariantCulture, DateTimeStyles.None);
    }
}
