// Stand-in for FlurryAndroid (Prime31 Flurry analytics plug-in): logs the events to the console and
// keeps them, with the session and user data, for inspection.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class FlurryAndroid
{
    public static readonly List<KeyValuePair<string, Dictionary<string, string>>> LoggedEvents = new List<KeyValuePair<string, Dictionary<string, string>>>();
    public static readonly List<string> LoggedErrors = new List<string>();

    public static string SessionApiKey { get; private set; }
    public static bool IsSessionActive { get; private set; }
    public static string UserId { get; private set; }
    public static int Age { get; private set; }

    public static void onStartSession(string apiKey, bool option1, bool option2)
    {
        SessionApiKey = apiKey;
        IsSessionActive = true;
        Debug.Log("Flurry: session started");
    }

    public static void onEndSession()
    {
        IsSessionActive = false;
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
        LoggedErrors.Add(errorId + ": " + message);
        Debug.Log("Flurry: error " + errorId + ": " + message);
    }

    public static void setUserID(string userId)
    {
        UserId = userId;
    }

    public static void setAge(int age)
    {
        Age = age;
    }
}
