/*
 * Formats a duration as hours:minutes:seconds, with hours uncapped; for example, 26 h 5 min 3 s
 * gives "26:05:03".
 */
using System;

namespace Assets.Scripts
{
    public static class TimeSpanUtil
    {
        public static string GetFormattedTime(TimeSpan time)
        {
            return $"{(int)time.TotalHours:00}:{time.Minutes:00}:{time.Seconds:00}";
        }
    }
}
