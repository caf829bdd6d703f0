using UnityEngine;

/// <summary> Screen helper contains methods that deal with the device resolution </summary>
public static class ScreenHelper
{
	/// <summary>
	/// Width over height at or above this counts as wide; 1024x768 gives about 1.333 and is not
	/// wide.
	/// </summary>
	public const float WideScreenRatio = 1.335f;

	public static float AspectRatio
	{
		get { return ((float)Screen.width / Screen.height); }
	}

	public static bool IsWideScreen
	{
		get { return AspectRatio >= WideScreenRatio; }
	}
}
