using Polyglot;
using UnityEngine;

public class SmsService : Singleton<SmsService>
{
    public bool IsAvailable
    {
        get
        {
#if UNITY_ANDROID
            return Prime31.EtceteraAndroid.isSMSComposerAvailable();
#elif UNITY_IOS
            return false;
#else
		return false;
#endif
        }
    }

    public static string DefaultSmsBodyLoc
    {
        get
        {
#if UNITY_ANDROID
            return Localization.Get("Social.SMSMessage");
#else
            return "";
#endif
        }
    }

    public void ShowComposer(string body)
    {
#if UNITY_ANDROID
        Prime31.EtceteraAndroid.showSMSComposer(body);
#elif UNITY_IOS
		return;
#else
		return;
#endif
    }
}
