using System.Globalization;

/// <summary>
/// How amounts and chat text are written on screen.
/// </summary>
public static class StringUtility
{
    public static string FormatAmount(long amount)
    {
        return amount.ToString("N0", CultureInfo.InvariantCulture);
    }

    public static string FormatAmount(double amount)
    {
        return amount.ToString("#,0.##", CultureInfo.InvariantCulture);
    }

    public static string FormatAmountX(long amount)
    {
        return "x" + FormatAmount(amount);
    }

    public static string FormatPureAmountX(long amount)
    {
        return "x" + amount.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>Spaces that do not break the line, so a Text wraps a message only where it must.</summary>
    public static string NoBreakingSpaceString(string text)
    {
        if (string.IsNullOrEmpty(text))
            return text;
        return text.Replace(' ', '\u00A0');
    }
}
