// Stand-in for Prime31.EtceteraAndroid (Prime31 Etcetera plug-in): local notifications are kept in
// ScheduledNotifications until cancelled or fired by checkForNotifications; the mail and SMS composers
// are "opened" by logging them and recording them in OpenedComposers.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Prime31
{
    public static class EtceteraAndroid
    {
        static int lastNotificationId;

        public static readonly List<AndroidNotificationConfiguration> ScheduledNotifications = new List<AndroidNotificationConfiguration>();
        public static readonly List<string> OpenedComposers = new List<string>();

        public static int scheduleNotification(AndroidNotificationConfiguration configuration)
        {
            configuration.id = ++lastNotificationId;
            configuration.fireTimeUtc = DateTime.UtcNow.AddSeconds(configuration.secondsFromNow);
            ScheduledNotifications.Add(configuration);
            Debug.Log("Etcetera: notification " + configuration.id + " '" + configuration.title + "' scheduled for " + configuration.fireTimeUtc.ToString("u"));
            return configuration.id;
        }

        public static void cancelNotification(int notificationId)
        {
            if (ScheduledNotifications.RemoveAll(n => n.id == notificationId) > 0)
                Debug.Log("Etcetera: notification " + notificationId + " cancelled");
        }

        // Delivers the notifications whose time has come through notificationReceivedEvent.
        public static void checkForNotifications()
        {
            var due = ScheduledNotifications.Where(n => n.fireTimeUtc <= DateTime.UtcNow).ToList();
            foreach (var notification in due)
            {
                ScheduledNotifications.Remove(notification);
                EtceteraAndroidManager.OnNotificationReceived(notification.extraData);
            }
        }

        public static void showEmailComposer(string toAddress, string subject, string text, bool isHTML)
        {
            // isHTML is ignored and the text is recorded as given; the plug-in uses it to send an
            // HTML body.
            OpenComposer("Email to '" + toAddress + "': " + subject + " / " + text);
        }

        public static bool isSMSComposerAvailable()
        {
            // Always true here; the plug-in asks the device whether it can send SMS.
            return true;
        }

        public static void showSMSComposer(string body)
        {
            OpenComposer("SMS: " + body);
        }

        static void OpenComposer(string description)
        {
            OpenedComposers.Add(description);
            Debug.Log("Etcetera: composer opened: " + description);
        }
    }
}
