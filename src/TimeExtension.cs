using System;

/// <summary>
/// Date and countdown helpers.
/// </summary>
public static class TimeExtension
{
    /// <summary>
    /// Time passed from this date to now (GameClock); a default date gives a very long span.
    /// </summary>
    public static TimeSpan ForTimeToNextDay(this DateTime time)
    {
        return GameClock.GetGameTime - time;
    }

    public static bool IsSameDay(this DateTime time, DateTime other)
    {
        return time.Date == other.Date;
    }

    /// <summary>
    /// Whole seconds of the span, fractions dropped.
    /// </summary>
    public static int GetCountSeconds(this TimeSpan span)
    {
        return (int)span.TotalSeconds;
    }

    /// <summary>
    /// A countdown text: 75 gives "01:15", 3725 gives "01:02:05".
    /// </summary>
    public static string GetSecondString2(this int seconds)
    {
        if (seconds < 0)
        {
            seconds = 0;
        }
        int hour = seconds / 3600;
        int min = seconds % 3600 / 60;
        int sec = seconds % 60;
        if (hour > 0)
        {
            return string.Format("{0:D2}:{1:D2}:{2:D2}", hour, min, sec);
        }
        return string.Format("{0:D2}:{1:D2}", min, sec);
    }
}

/// <summary>
/// Text to number; text that is not a number gives 0.
/// </summary>
public static class StringExtension
{
    public static int TryParseInt(this string s)
    {
        int value;
        int.TryParse(s, out value);
        return value;
    }

    public static float TryParseFloat(this string s)
    {
        float value;
        float.TryParse(s, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out value);
        return value;
    }
}
