/*
 * Drives the Flurry Android plugin. A session opens with the configured key when the service
 * initializes and again on resume or focus. It ends on pause, focus loss and shutdown. Events,
 * errors, the user id and age are forwarded directly to the plugin. Event overloads build a string
 * dictionary of up to six pairs and pass it through one private LogEvent. The file also defines
 * ApiKey, a serialized pair of live and development key strings.
 */
using System;
using System.Collections.Generic;
using JetBrains.Annotations;
using Brimedor;
using Brimedor.Debug;
using UnityEngine;

namespace Brimedor.Analytic
{
	public class FlurryService : ServiceSingleton<FlurryService>
	{
		/// <summary>
		/// These keys are assigned in the Unity inspector.
		/// </summary>
		[SerializeField] private ApiKey iosApiKey;
		[SerializeField] private ApiKey googlePlayApiKey;
		[SerializeField] private ApiKey windowsPhoneApiKey;

		protected override void InitializeService()
		{
			StartSession();
		}

		/// <summary>
		/// The Google Play key is returned on every platform.
		/// </summary>
		private ApiKey ApiKey
		{
			get
			{
					return googlePlayApiKey;
			}
		}

		#region RuntimePlatformAppEvents

		/// <summary>
		/// Unity calls this message by name, so no code references it; UsedImplicitly keeps the IDE
		/// from flagging it.
		/// </summary>
		[UsedImplicitly]
		private void OnApplicationPause(bool paused)
		{
			// Pausing closes the session and resuming opens a new one, so time in the background
			// is not counted as session time.
			if (paused)
			{
				EndSession();
			}
			else
			{
				StartSession();
			}
		}

		[UsedImplicitly]
		private void OnApplicationFocus(bool focused)
		{
			// Focus and pause messages may both arrive for one transition, so StartSession or
			// EndSession can run twice in a row.
			if (focused)
			{
				StartSession();
			}
			else
			{
				EndSession();
			}
		}

		#endregion

		/// <summary>
		/// double.ToString uses the current culture, so 12.5 cents may be sent as "12,5" on some
		/// devices.
		/// </summary>
		public static void LogRevenue(double cents)
		{
			LogEvent("Revenue", "cents", cents.ToString());
		}

		/// <summary>
		/// p0 must not be "cents", or the dictionary Add throws on the duplicate key.
		/// </summary>
		public static void LogRevenue(double cents, string p0, string value0)
		{
			LogEvent("Revenue", "cents", cents.ToString(), p0, value0);
		}

		public static void LogEvent(string eventName)
		{
			FlurryAndroid.logEvent(eventName);
		}

		public static void LogEvent(string eventName, string p0, string value0)
		{
			var parameters = new Dictionary<string, string>
			{
				{p0, value0}
			};
			LogEvent(eventName, parameters);
		}

		public static void LogEvent(string eventName, string p0, string value0, string p1, string v1)
		{
			var parameters = new Dictionary<string, string>
			{
				{p0, value0},
				{p1, v1}
			};
			LogEvent(eventName, parameters);
		}

		public static void LogEvent(string eventName, string p0, string value0, string p1, string v1, string p2, string v2)
		{
			var parameters = new Dictionary<string, string>
			{
				{p0, value0},
				{p1, v1},
				{p2, v2}
			};
			LogEvent(eventName, parameters);
		}

		public static void LogEvent(string eventName, string p0, string value0, string p1, string v1, string p2, string v2, string p3, string v3)
		{
			var parameters = new Dictionary<string, string>
			{
				{p0, value0},
				{p1, v1},
				{p2, v2},
				{p3, v3}
			};
			LogEvent(eventName, parameters);
		}

		public static void LogEvent(string eventName, string p0, string value0, string p1, string v1, string p2, string v2, string p3, string v3, string p4, string v4)
		{
			var parameters = new Dictionary<string, string>
			{
				{p0, value0},
				{p1, v1},
				{p2, v2},
				{p3, v3},
				{p4, v4}
			};
			LogEvent(eventName, parameters);
		}

		public static void LogEvent(string eventName, string p0, string value0, string p1, string v1, string p2, string v2, string p3, string v3, string p4, string v4, string p5, string v5)
		{
			var parameters = new Dictionary<string, string>
			{
				{p0, value0},
				{p1, v1},
				{p2, v2},
				{p3, v3},
				{p4, v4},
				{p5, v5}
			};
			LogEvent(eventName, parameters);
		}

		/// <summary>
		/// All parameterized overloads end here. The dictionary holds strings only, matching the
		/// plugin's signature.
		/// </summary>
		private static void LogEvent(string eventName, Dictionary<string, string> parameters)
		{
			FlurryAndroid.logEvent(eventName, parameters);
		}

		/// <summary>
		/// An exception that was never thrown, such as the one built in the overload below, has a
		/// null StackTrace, so Flurry receives no trace.
		/// </summary>
		public static void LogError(string errorId, Exception exception)
		{
			FlurryAndroid.onError(errorId, exception.Message, exception.StackTrace);
		}

		public static void LogError(string errorId, string error)
		{
			LogError(errorId, new Exception(error));
		}

		/// <summary>
		/// The enum name becomes the Flurry error id; for example, ErrorCode.Analytics is sent as
		/// "Analytics".
		/// </summary>
		private void LogOnErrorLogged(ErrorCode errorCode, string message)
		{
			LogError(errorCode.ToString(), message);
		}

		private void StartSession()
		{
			// Without a key, the error is logged and no session starts. Later events still go to
			// the plugin.
			if (ApiKey == null || string.IsNullOrEmpty(ApiKey.GetKey()))
			{
				Log.Error("Analytics", ErrorCode.Analytics, "Flurry API key missing.", this);
				return;
			}

			FlurryAndroid.onStartSession(ApiKey.GetKey(), false, false);
		}

		public static void SetUserId(string userId)
		{
			FlurryAndroid.setUserID(userId);
		}

		public static void UpdateUser(string id, int age, string gender)
		{
			if (!string.IsNullOrEmpty(id))
			{
				SetUserId(id);
			}

			// Only ages 13 to 100 inclusive are sent. The facade default of 0 and values such as
			// 12 or 101 are ignored.
			if (age > 0 && age >= 13 && age <= 100)
			{
				SetAge(age);
			}

			if (!string.IsNullOrEmpty(gender))
			{
				SetGender(gender);
			}
		}

		/// <summary>
		/// There is no range check here, so AnalyticsService.SetAge passes any age straight
		/// through.
		/// </summary>
		public static void SetAge(int age)
		{
			FlurryAndroid.setAge(age);
		}

		public static void SetGender(string gender)
		{
			// Flurry doesn't support setting the gender anymore.
		}

		/// <summary>
		/// Ends the session when the service shuts down, matching the pause and focus-loss
		/// handling.
		/// </summary>
		protected override void Shutdown()
		{
			EndSession();
		}

		private static void EndSession()
		{
			FlurryAndroid.onEndSession();
		}
	}
}

/// <summary>
/// Unity serializes both key strings. GetKey returns the Live value only, so the Development value
/// does not affect which key Flurry receives.
/// </summary>
[Serializable]
public class ApiKey
{
	[SerializeField] private string live;
	[SerializeField] private string development;

	public string Development
	{
		get { return development; }
		set { development = value; }
	}

	public string Live
	{
		get { return live; }
		set { live = value; }
	}

	public string GetKey()
	{
		return Live;

	}
}
