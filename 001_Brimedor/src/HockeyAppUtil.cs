/*
 * Opens the HockeyApp feedback form on Android through its Java plugin, passing the current Unity
 * activity read from UnityPlayer.
 */
using UnityEngine.SocialPlatforms;
using UnityEngine.SocialPlatforms.Impl;
using UnityEngine;

public static class HockeyAppUtil
{
    private static void ShowFeedbackAndroid()
    {
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject activityObject = playerClass.GetStatic<AndroidJavaObject>("currentActivity");

        AndroidJavaClass hockeyClass = new AndroidJavaClass("net.hockeyapp.unity.HockeyUnityPlugin");
        hockeyClass.CallStatic("startFeedbackForm", "your-hockey-app-id", activityObject);
    }

    public static void ShowFeedback()
    {
        // Goes straight to the Android path, which needs the Android Java classes to be present.
        ShowFeedbackAndroid();
    }
}
