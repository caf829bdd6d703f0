// Stand-in for UnityEngine.Analytics.Analytics (Unity Analytics): logs the events to the console and
// keeps them for inspection; the user data goes to the console. An event without a name is answered InvalidData.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> CustomEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();


        public static AnalyticsResult SetUserId(string userId)
        {
            Debug.Log("Analytics: user " + userId);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserGender(Gender gender)
        {
            Debug.Log("Analytics: gender " + gender);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserBirthYear(int birthYear)
        {
            Debug.Log("Analytics: birth year " + birthYear);
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            if (string.IsNullOrEmpty(customEventName))
                return AnalyticsResult.InvalidData;
            var data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
            CustomEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(customEventName, data));
            Debug.Log("Analytics: event " + customEventName + " {" + string.Join(", ", data.Select(p => p.Key + "=" + p.Value)) + "}");
            return AnalyticsResult.Ok;
        }
    }
}
