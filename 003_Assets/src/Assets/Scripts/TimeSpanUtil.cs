using System;

namespace Assets.Scripts
{
    public static class TimeSpanUtil
    {
        public static string GetFormattedTime(TimeSpan time)
        {
            return string.Format("{0:00}:{1:00}:{2:00}", (int)time.TotalHours, time.Minutes, time.Seconds);
        }
    }
}
