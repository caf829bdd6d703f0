using System;

/// <summary>
/// The game's clock: the device's UTC time shifted to the server's time once that is set.
/// </summary>
public static class Clock
{
    private static readonly DateTime deviceStart = DateTime.UtcNow;
    private static TimeSpan serverOffset;

    public static DateTime UtcNow
    {
        get { return DateTime.UtcNow + serverOffset; }
        set { serverOffset = value - DateTime.UtcNow; }
    }

    /// <summary>
    /// When this session started, on the same clock as UtcNow.
    /// </summary>
    public static DateTime UtcStart { get { return deviceStart + serverOffset; } }

    /// <summary>
    /// Local midnight of the current day.
    /// </summary>
    public static DateTime Today { get { return UtcNow.ToLocalTime().Date; } }
}
