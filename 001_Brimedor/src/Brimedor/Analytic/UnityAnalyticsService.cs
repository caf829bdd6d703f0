/*
 * Forwards user profile values and custom events to Unity Analytics through static methods.
 * UpdateUser passes on only a non-empty id, a positive age and a non-empty gender, so a missing
 * value leaves the one sent earlier in place. Each public LogEvent overload packs its name/value
 * pairs into a new dictionary. It then hands that dictionary to one private overload, which calls
 * CustomEvent. The overload with no parameters reuses a single shared empty dictionary instead.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Brimedor.Analytic
{
	public class UnityAnalyticsService : ServiceSingleton<UnityAnalyticsService>
	{
		/// <summary>
		/// Shared by every event logged without parameters, so those calls allocate no dictionary;
		/// nothing here adds entries to it.
		/// </summary>
		static readonly Dictionary<string, object> Empty = new Dictionary<string, object>();

		protected override void InitializeService()
		{
		}
		
		public static void UpdateUser(string id, int age, string gender)
		{
			if (!string.IsNullOrEmpty(id))
			{
				SetUserId(id);
			}
			
			if (age > 0)
			{
				SetAge(age);
			}

			if (!string.IsNullOrEmpty(gender))
			{
				SetGender(gender);
			}
		}

		static void SetUserId(string id)
		{
			if (string.IsNullOrEmpty(id))
			{
				Log.WarnNullRef("Analytics", "id", Instance);
				return;
			}

			var result = UnityEngine.Analytics.Analytics.SetUserId(id);
		}

		public static void SetGender(string gender)
		{
			var unityGender = UnityEngine.Analytics.Gender.Unknown;

			if (!string.IsNullOrEmpty(gender))
			{
				// Only the exact string "Female" maps to Female; any other non-empty value, such
				// as "female" or "Other", maps to Male, and null or empty stays Unknown.
				unityGender = gender == "Female" ? UnityEngine.Analytics.Gender.Female : UnityEngine.Analytics.Gender.Male;
			}
			
			var result = UnityEngine.Analytics.Analytics.SetUserGender(unityGender);
		}

		public static void SetAge(int age)
		{
			// Only a birth year is sent: for age 30, Today.AddYears(-30).Year is the current year
			// minus 30.
			var result = UnityEngine.Analytics.Analytics.SetUserBirthYear(DateTime.Today.AddYears(-age).Year);
		}

		public static void LogEvent(string eventName)
		{
			LogEvent(eventName, Empty);
		}

		/// <summary>
		/// The initializer uses Add, so passing the same parameter name twice throws
		/// ArgumentException before anything is sent.
		/// </summary>
		public static void LogEvent(string eventName, string p0, object v0)
		{
			LogEvent(eventName, new Dictionary<string, object>{{p0, v0}});
		}

		public static void LogEvent(string eventName, string p0, object v0, string p1, object v1)
		{
			LogEvent(eventName, new Dictionary<string, object>{{p0, v0},{p1, v1}});
		}

		public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2)
		{
			LogEvent(eventName, new Dictionary<string, object>{{p0, v0},{p1, v1},{p2, v2}});
		}

		public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2, string p3, object v3)
		{
			LogEvent(eventName, new Dictionary<string, object>{{p0, v0},{p1, v1},{p2, v2},{p3, v3}});
		}

		public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2, string p3, object v3, string p4, object v4)
		{
			LogEvent(eventName, new Dictionary<string, object>{{p0, v0},{p1, v1},{p2, v2},{p3, v3},{p4, v4}});
		}

		public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2, string p3, object v3, string p4, object v4, string p5, object v5)
		{
			LogEvent(eventName, new Dictionary<string, object>{{p0, v0},{p1, v1},{p2, v2},{p3, v3},{p4, v4},{p5, v5}});
		}
		
		/// <summary>
		/// Every public overload ends here; this is the only place CustomEvent is called.
		/// </summary>
		static void LogEvent(string eventName, Dictionary<string, object> parameters)
		{
			var result = UnityEngine.Analytics.Analytics.CustomEvent(eventName, parameters);
			if (result != UnityEngine.Analytics.AnalyticsResult.Ok)
			{
			}
		}
	}
}
