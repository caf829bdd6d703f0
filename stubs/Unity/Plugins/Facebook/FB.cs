// Stand-in for Facebook.Unity.FB (Facebook SDK): no Facebook account here. Login answers cancelled,
// Graph API calls answer an error, app events are logged and kept in LoggedAppEvents.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity
{
    public static class FB
    {
        public static readonly List<KeyValuePair<string, Dictionary<string, object>>> LoggedAppEvents = new List<KeyValuePair<string, Dictionary<string, object>>>();

        public static bool IsInitialized { get; private set; }

        public static bool IsLoggedIn
        {
            get { return AccessToken.CurrentAccessToken != null; }
        }

        public static void Init(Action onInitComplete = null)
        {
            IsInitialized = true;
            if (onInitComplete != null)
                onInitComplete();
        }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            Debug.Log("FB: login cancelled, no Facebook account");
            if (callback != null)
                callback(FacebookResult.Failed(null));
        }

        public static void LogOut()
        {
            AccessToken.CurrentAccessToken = null;
        }

        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback)
        {
            var error = "Graph API " + method + " " + query + ": not logged in";
            Debug.Log("FB: " + error);
            if (callback != null)
                callback(FacebookResult.Failed(error));
        }

        /// <summary>
        /// valueToSum is ignored and not kept with the event, whereas the SDK sends it as the
        /// event's value to sum.
        /// </summary>
        public static void LogAppEvent(string logEvent, float? valueToSum, Dictionary<string, object> parameters)
        {
            LoggedAppEvents.Add(new KeyValuePair<string, Dictionary<string, object>>(logEvent, parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters)));
            Debug.Log("FB: app event " + logEvent + (parameters == null ? "" : " {" + string.Join(", ", parameters.Select(p => p.Key + "=" + p.Value)) + "}"));
        }
    }
}
