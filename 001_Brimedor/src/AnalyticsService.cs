/*
 * Sends every analytics call to three backends in a fixed order: Flurry, then Unity Analytics,
 * then Facebook. Callers go through this one static entry point and never talk to a backend
 * directly. The event overloads carry up to six name/value pairs. Flurry receives each value as
 * its ToString result, while the other two backends receive the original object. SetAge and
 * SetGender also write the value to the debug analytics panel before forwarding it. No state is
 * kept here.
 */
using Brimedor.Analytic;

public static class AnalyticsService
{
	public const string ShopRevenueId = "SHOP_REVENUE_EVENT_TOKEN";

	/// <summary>
	/// With the default age 0 and null gender, Flurry only records the id, because its UpdateUser
	/// skips ages outside 13 to 100 and empty genders.
	/// </summary>
	public static void UpdateUser(string id, int age = 0, string gender = null)
	{
		FlurryService.UpdateUser(id, age, gender);
		UnityAnalyticsService.UpdateUser(id, age, gender);
		FacebookAnalyticsService.UpdateUser(id, age, gender);
	}

	public static void SetAge(int age)
	{
		// The panel line is written first, so it appears even if a backend call later throws.
		Brimedor.Debug.DebugAnalyticsPanel.Add("Age: " +age);
		FlurryService.SetAge(age);
		UnityAnalyticsService.SetAge(age);
		FacebookAnalyticsService.SetAge(age);
	}

	public static void SetGender(string gender)
	{
		Brimedor.Debug.DebugAnalyticsPanel.Add("Gender: " + gender);
		FlurryService.SetGender(gender);
		UnityAnalyticsService.SetGender(gender);
		FacebookAnalyticsService.SetGender(gender);
	}

	public static void LogEvent(string eventName)
	{
		FlurryService.LogEvent(eventName);
		UnityAnalyticsService.LogEvent(eventName);
		FacebookAnalyticsService.LogEvent(eventName);
	}

	/// <summary>
	/// A null value throws NullReferenceException at ToString before any backend receives the
	/// event.
	/// </summary>
	public static void LogEvent(string eventName, string p0, object v0)
	{
		// Flurry's overloads take string values only, which is why each value is converted here
		// but passed unchanged to the other two backends.
		FlurryService.LogEvent(eventName, p0, v0.ToString());
		UnityAnalyticsService.LogEvent(eventName, p0, v0);
		FacebookAnalyticsService.LogEvent(eventName, p0, v0);
	}

	public static void LogEvent(string eventName, string p0, object v0, string p1, object v1)
	{
		FlurryService.LogEvent(eventName, p0, v0.ToString(), p1, v1.ToString());
		UnityAnalyticsService.LogEvent(eventName, p0, v0, p1, v1);
		FacebookAnalyticsService.LogEvent(eventName, p0, v0, p1, v1);
	}

	public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2)
	{
		FlurryService.LogEvent(eventName, p0, v0.ToString(), p1, v1.ToString(), p2, v2.ToString());
		UnityAnalyticsService.LogEvent(eventName, p0, v0, p1, v1, p2, v2);
		FacebookAnalyticsService.LogEvent(eventName, p0, v0, p1, v1, p2, v2);
	}

	public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2, string p3, object v3)
	{
		FlurryService.LogEvent(eventName, p0, v0.ToString(), p1, v1.ToString(), p2, v2.ToString(), p3, v3.ToString());
		UnityAnalyticsService.LogEvent(eventName, p0, v0, p1, v1, p2, v2, p3, v3);
		FacebookAnalyticsService.LogEvent(eventName, p0, v0, p1, v1, p2, v2, p3, v3);
	}

	public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2, string p3, object v3, string p4, object v4)
	{
		FlurryService.LogEvent(eventName, p0, v0.ToString(), p1, v1.ToString(), p2, v2.ToString(), p3, v3.ToString(), p4,
			v4.ToString());
		UnityAnalyticsService.LogEvent(eventName, p0, v0, p1, v1, p2, v2, p3, v3, p4, v4);
		FacebookAnalyticsService.LogEvent(eventName, p0, v0, p1, v1, p2, v2, p3, v3, p4, v4);
	}

	/// <summary>
	/// Six name/value pairs is the largest overload; an event with more parameters needs a new
	/// overload in all three services.
	/// </summary>
	public static void LogEvent(string eventName, string p0, object v0, string p1, object v1, string p2, object v2, string p3, object v3,
		string p4, object v4, string p5, object v5)
	{
		FlurryService.LogEvent(eventName, p0, v0.ToString(), p1, v1.ToString(), p2, v2.ToString(), p3, v3.ToString(), p4,
			v4.ToString(), p5, v5.ToString());
		UnityAnalyticsService.LogEvent(eventName, p0, v0, p1, v1, p2, v2, p3, v3, p4, v4, p5, v5);
		FacebookAnalyticsService.LogEvent(eventName, p0, v0, p1, v1, p2, v2, p3, v3, p4, v4, p5, v5);
	}
}
