using System;
using UnityEngine;

/* 
 * 时间工具：服务器时间（秒）
 */
public static class TimeUtil
{
    public static int serverTime;

    public static int GetNowInt()
    {
        return serverTime + (int)Time.time;
    }

    /// <summary>
    /// The next local midnight after now.
    /// </summary>
    public static int GetNextDayInt()
    {
        return (int)new DateTimeOffset(IntToDataTime(GetNowInt()).Date.AddDays(1)).ToUnixTimeSeconds();
    }

    public static bool IsSameDay(int t)
    {
        return IntToDataTime(t).Date == IntToDataTime(GetNowInt()).Date;
    }

    public static DateTime IntToDataTime(int t)
    {
        return DateTimeOffset.FromUnixTimeSeconds(t).LocalDateTime;
    }

    /// <summary>
    /// "hh:mm:ss" with the total hours, e.g. 90061 gives "25:01:01".
    /// </summary>
    public static string FormatTime(int seconds)
    {
        return string.Format("{0:00}:{1:00}:{2:00}", seconds / 3600, seconds / 60 % 60, seconds % 60);
    }
}
