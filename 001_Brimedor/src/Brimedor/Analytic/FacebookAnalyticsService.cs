/*
 * Sends analytics events to the Facebook SDK as app events. Each public overload packs its
 * name/value pairs into a dictionary, and every overload funnels into one private LogEvent. That
 * method silently drops the event unless FB.IsInitialized, so events logged before the SDK starts
 * are lost, not queued.
 */
using System.Collections.Generic;
using Facebook.Unity;
using JetBrains.Annotations;
using UnityEngine;
using Debug = UnityEngine.Debug;

namespace Brimedor.Analytic
{
	public class FacebookAnalyticsService : ServiceSingleton<FacebookAnalyticsService>
	{
		/// <summary>
		/// One shared instance is used for every parameterless event to avoid an allocation per
		/// call, so it must never be modified.
		/// </summary>
		private static readonly Dictionary<string, object> Empty = new Dictionary<string, object>();

		protected override void InitializeService()
		{
		}

		public static void UpdateUser(string id, int age, string gender)
		{
		}

		private static void SetUserId(string id)
		{
		}

		public static void SetGender(string gender)
		{
		}

		public static void SetAge(int age)
		{
		}


		public static void LogEvent(string eventName)
		{
			LogEvent(eventName, Empty);
		}

		public static void LogEvent(string eventName, string p0, object v0)
		{
			// The collection initializer calls Add, so a repeated parameter name throws
			// ArgumentException and a null name throws ArgumentNullException.
			var dict = new Dictionary<string, object> { { p0, v0 } };
			LogEvent(eventName, dict);
		}

		public static void LogEvent(string eventName, string p0, object v0, string p1, object v1)
		{
			var dict = new Dictionary<string, object> { { p0, v0 }, { p1, v1 } };
			LogEvent(eventName, dict);
		}

		public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2,
			object v2)
		{
			var dict = new Dictionary<string, object> { { p0, v0 }, { p1, v1 }, { p2, v2 } };
			LogEvent(eventName, dict);
		}

		public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2,
			object v2, string p3, object v3)
		{
			var dict = new Dictionary<string, object> { { p0, v0 }, { p1, v1 }, { p2, v2 }, { p3, v3 } };
			LogEvent(eventName, dict);
		}

		public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2,
			object v2, string p3, object v3, string p4, object v4)
		{
			var dict = new Dictionary<string, object> { { p0, v0 }, { p1, v1 }, { p2, v2 }, { p3, v3 }, { p4, v4 } };
			LogEvent(eventName, dict);
		}

		public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2,
			object v2, string p3, object v3, string p4, object v4, string p5, object v5)
		{
			var dict = new Dictionary<string, object>
			{
				{p0, v0}, {p1, v1}, {p2, v2}, {p3, v3}, {p4, v4}, {p5, v5}
			};
			LogEvent(eventName, dict);
		}

		/// <summary>
		/// This is the single path to the SDK for all overloads; null is passed as the value-to-sum
		/// argument, so no numeric value is attached.
		/// </summary>
		private static void LogEvent(string eventName, Dictionary<string, object> parameters)
		{
			if (FB.IsInitialized)
				FB.LogAppEvent(eventName, null, parameters);
		}
	}
}
