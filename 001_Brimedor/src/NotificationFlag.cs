using System;

/// <summary>
/// Kinds of in-game notification; the names are also the localization keys
/// "Notification.&lt;Flag&gt;.Title" and ".Text". A state may show several kinds, so they combine.
/// </summary>
[Flags]
public enum NotificationFlag
{
    None = 0,
    AdServiceCoinsReceived = 1,
    SocialInviteReward = 2,
    SocialConnectReward = 4,
    SocialPostReward = 8,
    GuardUnlocked = 16,
}
