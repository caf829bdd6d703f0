// Stand-in for FlurryAndroid (Prime31 Flurry analytics plug-in): logs the events to the console and
// keeps them for inspection.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
    public static readonly List<KeyValuePair<string, Dictionary<string, string>>> LoggedEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();

    /// <summary>
    /// No session reaches Flurry in this stub: the key and both flags are ignored, and only a
    /// console line is written.
    /// </summary>
    public static void onStartSession(string apiKey, bool option1, bool option2)
    {
        Debug.Log("Flurry: session started");
    }

    public static void onEndSession()
    {
        Debug.Log("Flurry: session ended");
    }

    public static void logEvent(string eventName)
    {
        logEvent(eventName, new Dictionary<string, string>());
    }

    public static void logEvent(string eventName, Dictionary<string, string> parameters)
    {
        LoggedEvents.Add(new KeyValuePair<string, Dictionary<string, string>>(eventName, new Dictionary<string, string>(parameters)));
        Debug.Log("Flurry: event " + eventName + " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}");
    }

    public static void onError(string errorId, string message, string errorClass)
    {
        Debug.Log("Flurry: error " + errorId + ": " + message);
    }

    public static void setUserID(string userId)
    {
        Debug.Log("Flurry: user " + userId);
    }

    public static void setAge(int age)
    {
        Debug.Log("Flurry: age " + age);
    }
}
