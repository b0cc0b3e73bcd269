using System;
using System.Globalization;

public static class TimeUtils {
    public const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss";

    /// <summary>
    /// Reads a date written by GetDateTimeStr; an empty or unreadable text gives now.
    /// </summary>
    public static DateTime GetDateTime(string s) {
        DateTime t;
        if (DateTime.TryParseExact(s, DATE_FORMAT, CultureInfo.InvariantCulture, DateTimeStyles.None, out t)) {
            return t;
        }
        return DateTime.Now;
    }

    public static string GetDateTimeStr() {
        return GetDateTimeStr(DateTime.Now);
    }

    public static string GetDateTimeStr(DateTime t) {
        return t.ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// The time between the two dates, whichever comes first.
    /// </summary>
    public static TimeSpan GetTimeSub(DateTime a, DateTime b) {
        return (a - b).Duration();
    }

    /// <summary>
    /// "mm:ss", or "hh:mm:ss" from an hour on; without shortHour always "hh:mm:ss".
    /// </summary>
    public static string GetTimeStrExact(this float sec, bool shortHour = true) {
        int total = Math.Max(0, (int)Math.Ceiling(sec));
        int h = total / 3600, m = total % 3600 / 60, s = total % 60;
        if (shortHour && h == 0) {
            return string.Format("{0:00}:{1:00}", m, s);
        }
        return string.Format("{0:00}:{1:00}:{2:00}", h, m, s);
    }
}
