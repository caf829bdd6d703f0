using UnityEngine;

/// <summary>
/// The selected account's player id, kept in the player preferences so the next session sends it.
/// </summary>
public static class LoginSettings
{
    private const string PlayerIdKey = "LoginSettings.PlayerId";

    public static string PlayerId
    {
        get { return PlayerPrefs.GetString(PlayerIdKey, null); }
        set
        {
            PlayerPrefs.SetString(PlayerIdKey, value);
            PlayerPrefs.Save();
        }
    }
}
