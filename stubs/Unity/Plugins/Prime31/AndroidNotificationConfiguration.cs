// Stand-in for Prime31.AndroidNotificationConfiguration (Prime31 Etcetera plug-in): a local notification to schedule.
using System;

namespace Prime31
{
    /// <summary>
    /// Has fewer fields than the plug-in's class, which also sets icons, sound and vibration.
    /// </summary>
    public class AndroidNotificationConfiguration
    {
        public long secondsFromNow;
        public string title;
        public string subtitle;
        public string tickerText;
        public string extraData;

        // Set by EtceteraAndroid.scheduleNotification.
        public int id { get; internal set; }
        public DateTime fireTimeUtc { get; internal set; }

        public AndroidNotificationConfiguration(long secondsFromNow, string title, string subtitle, string tickerText)
        {
            this.secondsFromNow = secondsFromNow;
            this.title = title;
            this.subtitle = subtitle;
            this.tickerText = tickerText;
        }
    }
}
