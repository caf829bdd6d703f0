/*
 * Opens the mail composer with a title and body, always through the Android binding, and supplies
 * localized default title and body text; IsAvailable reports true unconditionally.
 */
using UnityEngine;

/// <summary>
/// Wrapper for the other native mail bindings
/// </summary>
public class MailService : Singleton<MailService>
{
    public bool IsAvailable
    {
        get
        {
            return true;
        }
    }

    public static string DefaultMailBodyLoc
    {
        get { return Polyglot.Localization.Get("Social.MailMessage"); }
    }

    public static string DefaultMailTitleLoc
    {
        get { return Polyglot.Localization.Get("Social.MailMessage.Title"); }
    }

    public void ShowComposer(string title, string body)
    {
        ShowAndroidComposer(title, body);
    }

    private void ShowAndroidComposer(string title, string body)
    {
        // The title and body go through unchanged, with an empty first argument.
        Prime31.EtceteraAndroid.showEmailComposer(string.Empty, title, body, true);
    }
}
