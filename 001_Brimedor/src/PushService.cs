/*
 * Turns push notification payloads into PushNotification objects and hands each one to
 * NotificationReceivedEvent. The four receive handlers differ only in the launch and local flags
 * they pass to ToNotification. A payload that is not a Dictionary<string, object> becomes null and
 * is still forwarded. InitializeService subscribes OnAndroidNotificationReceivedEvent to the
 * Android plugin's received event.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using Brimedor;
using Prime31;
using UnityEngine;

public class PushService : ServiceSingleton<PushService>
{
    /// <summary>
    /// Parsed by name from the payload's Type entry. Unknown is used when that entry is missing,
    /// empty or cannot be parsed.
    /// </summary>
    public enum NotificationType
    {
        Unknown,
        ChallengeReceived,
        GameCreated,
        GameUpdated,
        ShopLink,
    }

    /// <summary>
    /// A parsed notification. ReceivedAtLaunch and IsLocal record how it arrived rather than
    /// anything read from the payload.
    /// </summary>
    public class PushNotification
    {
        public NotificationType Type;
        public string ChallengeId;
        public string GameId;
        public string ShopItemName;
        public Dictionary<string, object> Aps;
        public bool ReceivedAtLaunch;
        public bool IsLocal;

        /// <summary>
        /// Builds a compact log string such as {Type=GameCreated IsLocal GameId=42 }. Empty ids are
        /// left out, and each id that is present keeps a trailing space.
        /// </summary>
        public override string ToString()
        {
            var stringBuilder = new StringBuilder();
            stringBuilder.Append("{Type=").Append(Type);

            if (ReceivedAtLaunch)
            {
                stringBuilder.Append(" ReceivedAtLaunch");
            }
            if (IsLocal)
            {
                stringBuilder.Append(" IsLocal");
            }

            if (!string.IsNullOrEmpty(ChallengeId))
            {
                stringBuilder.Append(" ChallengeId=").Append(ChallengeId).Append(" ");
            }
            if (!string.IsNullOrEmpty(GameId))
            {
                stringBuilder.Append(" GameId=").Append(GameId).Append(" ");
            }
            if (!string.IsNullOrEmpty(ShopItemName))
            {
                stringBuilder.Append(" ShopItemName=").Append(ShopItemName).Append(" ");
            }

            stringBuilder.Append("}");
            return stringBuilder.ToString();
        }
    }

    /// <summary>
    /// This is a public field rather than an event, so any caller can also replace or clear it.
    /// </summary>
    public Action<PushNotification> NotificationReceivedEvent;
    private bool started;

	protected override void InitializeService()
	{
		EtceteraAndroidManager.notificationReceivedEvent += OnAndroidNotificationReceivedEvent;
	}

	private void OnAndroidNotificationReceivedEvent(string extraData)
	{
	}

	public void StartReceivingPushMessages()
	{
        // Guards a single start; later calls return at once.
        if (started)
        {
            return;
        }
        started = true;
    }

    private PushNotification ToNotification(IDictionary iDict, bool launch, bool local)
    {
        // The as-cast gives null for any other IDictionary type, such as a Hashtable, and the
        // caller forwards that null unchanged.
        var dict = iDict as Dictionary<string, object>;
        if (dict == null)
        {
            return null;
        }

        var typeValue = HashtableUtil.GetString(dict, "Type");

        var type = NotificationType.Unknown;
        if (!string.IsNullOrEmpty(typeValue))
        {
            try
            {
                // Parsing is case-sensitive, so gameCreated throws, is logged and leaves Unknown.
                // A numeric string parses by value; for example, 2 gives GameCreated.
                type = (NotificationType)Enum.Parse(typeof(NotificationType), typeValue);
            }
            catch (Exception)
            {
                Log.Error("Push", ErrorCode.UnknownPush, "Invalid notification type received: " + typeValue, this);
            }
        }

        return new PushNotification
               {
                   Aps = HashtableUtil.GetDict(dict, "aps"),
                   ChallengeId = HashtableUtil.GetString(dict, "ChallengeId"),
                   GameId = HashtableUtil.GetString(dict, "GameId"),
                   IsLocal = local,
                   ReceivedAtLaunch = launch,
                   ShopItemName = HashtableUtil.GetString(dict, "ShopItemName"),
                   Type = type
               };
    }

    public void UpdateBadgeCount()
    {
    }

    private void OnRemoteRegistrationFailedEvent(string error)
    {
    }

    private void OnRemoteRegistrationSucceededEvent(string deviceToken)
    {
    }

    private void OnPushIORegistrationCompletedEvent(string error)
    {
    }

    private void OnRemoteNotificationReceived(IDictionary iDict)
    {
        ProcessNotification(ToNotification(iDict, false, false));
    }

    private void OnRemoteNotificationReceivedAtLaunch(IDictionary iDict)
    {
        ProcessNotification(ToNotification(iDict, true, false));
    }

    private void OnLocalNotificationWasReceived(IDictionary iDict)
    {
        ProcessNotification(ToNotification(iDict, false, true));
    }

    private void OnLocalNotificationWasReceivedAtLaunch(IDictionary iDict)
    {
        ProcessNotification(ToNotification(iDict, true, true));
    }

    private void ProcessNotification(PushNotification pushNotification)
    {
        // Nothing happens when no subscriber is set, and a null notification is passed on as it
        // is.
        if (NotificationReceivedEvent != null)
        {
            NotificationReceivedEvent(pushNotification);
        }
    }

}
