using UnityEngine;

/// <summary>
/// Vibrates the device for battle effects, when it can and the player has vibration switched on.
/// </summary>
public class VibrationService : Singleton<VibrationService>
{
    public bool IsVibratePossible { get { return SystemInfo.supportsVibration; } }

    public bool IsVibrateEnabled
    {
        get { return LocalSettings.Instance.Vibration; }
        set { LocalSettings.Instance.Vibration = value; }
    }

    public void Vibrate()
    {
        if (IsVibratePossible && IsVibrateEnabled)
        {
            Handheld.Vibrate();
        }
    }
}
