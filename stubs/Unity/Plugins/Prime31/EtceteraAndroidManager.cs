// Stand-in for Prime31.EtceteraAndroidManager (Prime31 Etcetera plug-in): the events of the native side.
using System;

namespace Prime31
{
    public static class EtceteraAndroidManager
    {
        // The extraData of a local notification that has fired.
        public static event Action<string> notificationReceivedEvent;

        internal static void OnNotificationReceived(string extraData)
        {
            if (notificationReceivedEvent != null)
                notificationReceivedEvent(extraData);
        }
    }
}
