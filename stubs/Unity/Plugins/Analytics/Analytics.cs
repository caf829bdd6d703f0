// Stand-in for UnityEngine.Analytics.Analytics (Unity Analytics): logs the events to the console and
// keeps them, with the user data, for inspection. An event without a name is answered InvalidData.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> CustomEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static string UserId { get; private set; }
        public static Gender UserGender { get; private set; } = Gender.Unknown;
        public static int UserBirthYear { get; private set; }

        public static AnalyticsResult SetUserId(string userId)
        {
            UserId = userId;
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserGender(Gender gender)
        {
            UserGender = gender;
            return AnalyticsResult.Ok;
        }

        public static AnalyticsResult SetUserBirthYear(int birthYear)
        {
            UserBirthYear = birthYear;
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
