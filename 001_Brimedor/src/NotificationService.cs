/*
 * Keeps a static list of notifications in the order they were added. Gold awards from either ad
 * service become AdServiceCoinsReceived notifications, and the popup service reads them by flag
 * and removes them.
 */
using System;
using System.Collections.Generic;

public class NotificationService : ServiceSingleton<NotificationService>
{
    private static readonly List<Notification> Notifications = new List<Notification>();

    protected override void InitializeService()
    {
        ChartboostAdService.GoldAwardedEvent += OnAdServiceGoldAwarded;
        AdService.GoldAwardedEvent += OnAdServiceGoldAwarded;
    }

    private static void OnAdServiceGoldAwarded(int gold)
    {
        // An award of zero adds nothing.
        if (gold == 0)
        {
            return;
        }

        var notification = new Notification
        {
            Flags = NotificationFlag.AdServiceCoinsReceived,
            GoldReward = gold
        };

        AddNotification(notification);
    }

    public static void CheckForNewNotifications()
    {
        // Returns nothing; notifications are only added when a gold-awarded event fires.
        if (Singleton<AdService>.Instance.IsAdsEnabled)
        {
            Singleton<AdService>.Instance.RequestAdGoldReward();
        }
    }

    public static Notification FirstNotification(NotificationFlag flag)
    {
        for (int i = 0; i < Notifications.Count; i++)
        {
            Notification notification = Notifications[i];
            // Returns the oldest match, and a zero flag matches the first notification.
            if (notification.IsAnyFlag(flag))
            {
                return notification;
            }
        }

        return null;
    }

    public static void RemoveNotification(Notification notification)
    {
        Notification node = null;
        for (int i = 0; i < Notifications.Count; i++)
        {
            Notification current = Notifications[i];
            // Compares references, so an equal-looking but different instance is not found.
            if (current == notification)
            {
                node = current;
                break;
            }
        }

        if (node == null)
        {
            // Removing a notification that is not in the list logs an error and leaves the list
            // unchanged.
            Log.ErrorNullRef("Notification", "node", null);
            return;
        }

        Notifications.Remove(node);
    }

    private static void AddNotification(Notification notification)
    {
        Notifications.Add(notification);
    }
}
