// Stand-in for the Unity Mobile Notifications package's AndroidNotification (Unity.Notifications.Android).
using System;

namespace Unity.Notifications.Android
{
    /// <summary>
    /// Unlike this class, the package's AndroidNotification is a struct.
    /// </summary>
    public class AndroidNotification
    {
        public AndroidNotification(string title, string text, DateTime fireTime)
        {
            Title = title;
            Text = text;
            FireTime = fireTime;
        }

        public string Title { get; }
        public string Text { get; }
        public DateTime FireTime { get; }
        public TimeSpan? RepeatInterval { get; set; }
    }
}
