using System;
using System.Globalization;

public static class Util
{
    private static readonly string[] units = { "K", "M", "B", "T", "aa", "bb", "cc", "dd", "ee" };

    /// <summary>
    /// Unix seconds of a local time.
    /// </summary>
    public static long DateTime2TimeStamp(DateTime time)
    {
        return new DateTimeOffset(time).ToUnixTimeSeconds();
    }

    public static DateTime TimeStamp2DateTime(long timeStamp)
    {
        return DateTimeOffset.FromUnixTimeSeconds(timeStamp).LocalDateTime;
    }

    public static bool IsSameDay(DateTime a, DateTime b)
    {
        return a.Date == b.Date;
    }

    /// <summary>
    /// Whole number below 1000, else two decimals and a unit, cut not rounded: 1234 gives "1.23K",
    /// 3456789 gives "3.45M".
    /// </summary>
    public static string Format(decimal num)
    {
        decimal abs = Math.Abs(num);
        if (abs < 1000)
        {
            return decimal.Truncate(num).ToString(CultureInfo.InvariantCulture);
        }
        int unit = -1;
        while (abs >= 1000 && unit < units.Length - 1)
        {
            abs /= 1000;
            num /= 1000;
            unit++;
        }
        return (decimal.Truncate(num * 100) / 100).ToString("0.00", CultureInfo.InvariantCulture) + units[unit];
    }

    public static string IntFormat(int num)
    {
        return Format(num);
    }

    /// <summary>
    /// "mm:ss"; minutes keep counting past an hour.
    /// </summary>
    public static string Seconds2Minute(float seconds)
    {
        int total = Math.Max(0, (int)seconds);
        return string.Format("{0:00}:{1:00}", total / 60, total % 60);
    }

    /// <summary>
    /// "mm:ss", or "hh:mm:ss" from one hour on.
    /// </summary>
    public static string SecondsToTimeStr(int seconds)
    {
        int total = Math.Max(0, seconds);
        if (total < 3600)
        {
            return string.Format("{0:00}:{1:00}", total / 60, total % 60);
        }
        return string.Format("{0:00}:{1:00}:{2:00}", total / 3600, total / 60 % 60, total % 60);
    }

    /// <summary>
    /// Whether the device has an iPhone X style notch; no such device runs this build.
    /// </summary>
    public static bool IsIphoneXDevice()
    {
        return false;
    }
}
