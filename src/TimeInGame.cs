using System;
using UnityEngine;

/// <summary>
/// Real (device) time as IntityTime, and target times kept in PlayerPrefs under an id, as the
/// number of seconds since year 1.
/// </summary>
public static class TimeInGame
{
    public static IntityTime GetTimeNow()
    {
        DateTime now = DateTime.Now;
        return new IntityTime((int)(now.Ticks / TimeSpan.TicksPerDay), now.Hour, now.Minute, now.Second);
    }

    /// <summary>
    /// The sum, with every unit carried: 23:59:30 plus 45 seconds is 00:00:15 of the next day.
    /// </summary>
    public static IntityTime GetTimePlus(IntityTime time, IntityTime timePlus)
    {
        return FromSeconds(ToSeconds(time) + ToSeconds(timePlus));
    }

    public static void SetTimeTarget(string id, IntityTime timeTarget)
    {
        PlayerPrefs.SetString(id, ToSeconds(timeTarget).ToString());
    }

    /// <summary>
    /// Seconds from now until the target saved under id; 0 once it is past or when none is saved.
    /// </summary>
    public static long GetTimeRemain(string id)
    {
        long target;
        if (!long.TryParse(PlayerPrefs.GetString(id, string.Empty), out target))
        {
            return 0;
        }
        return Math.Max(0, target - ToSeconds(GetTimeNow()));
    }

    static long ToSeconds(IntityTime time)
    {
        return ((time.day * 24L + time.hour) * 60 + time.minute) * 60 + time.second;
    }

    static IntityTime FromSeconds(long seconds)
    {
        return new IntityTime((int)(seconds / 86400), (int)(seconds / 3600 % 24), (int)(seconds / 60 % 60), (int)(seconds % 60));
    }
}
