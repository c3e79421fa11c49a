using System;
using System.Globalization;

/// <summary>
/// Unix time stamps (seconds). Now follows the server's clock once the login answer sets it.
/// Dates are given in the server's zone (UTC-5, -18000 seconds) unless told otherwise.
/// </summary>
public static class UtcTimeStamp
{
    public const int DAYSECOND = 86400;
    private const int SERVER_OFFSET = -18000;

    private static readonly DateTime m_Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
    private static int m_ServerOffset = 0;

    /// <summary>Seconds since 1970 by this machine's clock.</summary>
    public static int LocalNow()
    {
        return (int)(DateTime.UtcNow - m_Epoch).TotalSeconds;
    }

    /// <summary>Seconds since 1970 by the server's clock.</summary>
    public static int Now
    {
        get { return LocalNow() + m_ServerOffset; }
        set { m_ServerOffset = value - LocalNow(); }
    }

    public static DateTime NowDateTime
    {
        get { return GetDate(Now, SERVER_OFFSET); }
    }

    public static int NextMonthTimeStampUnix
    {
        get
        {
            DateTime now = NowDateTime;
            DateTime next = new DateTime(now.Year, now.Month, 1, 0, 0, 0, DateTimeKind.Utc).AddMonths(1);
            return GetTimestamp(next, SERVER_OFFSET);
        }
    }

    public static DateTime GetDate(int timeStamp, int offset = SERVER_OFFSET)
    {
        return m_Epoch.AddSeconds((double)timeStamp + offset);
    }

    public static int GetTimestamp(DateTime date, int offset = SERVER_OFFSET)
    {
        DateTime utc = DateTime.SpecifyKind(date, DateTimeKind.Utc);
        return (int)(utc - m_Epoch).TotalSeconds - offset;
    }

    /// <summary>True when <paramref name="to"/> falls at least <paramref name="days"/> calendar days after <paramref name="from"/>.</summary>
    public static bool IsCrossDay(int from, int to, int days)
    {
        return (GetDate(to).Date - GetDate(from).Date).TotalDays >= days;
    }

    public static bool IsCrossMonth(int from, int to)
    {
        DateTime a = GetDate(from);
        DateTime b = GetDate(to);
        return a.Year != b.Year || a.Month != b.Month;
    }

    public static bool IsCrossYear(int from, int to)
    {
        return GetDate(from).Year != GetDate(to).Year;
    }

    public static string GetChineseDayOfWeek(DayOfWeek day)
    {
        switch (day)
        {
            case DayOfWeek.Monday: return "一";
            case DayOfWeek.Tuesday: return "二";
            case DayOfWeek.Wednesday: return "三";
            case DayOfWeek.Thursday: return "四";
            case DayOfWeek.Friday: return "五";
            case DayOfWeek.Saturday: return "六";
            default: return "日";
        }
    }

    public static bool TryParseDateTime(string text, out DateTime time, string format)
    {
        return DateTime.TryParseExact(text, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out time);
    }
}
