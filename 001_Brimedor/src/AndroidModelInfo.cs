using UnityEngine;

/// <summary>
/// The device's maker and model, read once from Android's Build class.
/// </summary>
public class AndroidModelInfo
{
	private static AndroidModelInfo instance;

	public static AndroidModelInfo Instance
	{
		get { return instance ?? (instance = new AndroidModelInfo()); }
	}

	public string Manufacturer { get; private set; }
	public string Model { get; private set; }

	private AndroidModelInfo()
	{
		var build = new AndroidJavaClass("android.os.Build");
		Manufacturer = build.GetStatic<string>("MANUFACTURER");
		Model = build.GetStatic<string>("MODEL");
	}
}
