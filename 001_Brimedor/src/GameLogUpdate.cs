/*
 * Game-session log entry sent to the server inside PlayerUpdateRequest. Gold, kill time, score and
 * time clamp negatives to zero when set; for example, Score = -5 stores 0.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameLogUpdate
{
	/// <summary>
	/// These private fields are written only through the clamping properties below.
	/// </summary>
	private int goldGained;
	public string PlayerId;
	public string LevelName;
	public string Status;
	private int killTime;
	private int score;
	private int time;
	public bool Editor;
	public string DevicePlatform;
	public List<string> SelectedCardNames;
	public string ClientVersion;
	public string FailedObjective;
	public int Attempts;

	public int GoldGained
	{
		get { return goldGained; }
		set { goldGained = Mathf.Max(value, 0); }
	}

	public int KillTime
	{
		get { return killTime; }
		set { killTime = Mathf.Max(value, 0); }
	}

	public int Score
	{
		get { return score; }
		set { score = Mathf.Max(value, 0); }
	}

	public int Time
	{
		get { return time; }
		set { time = Mathf.Max(value, 0); }
	}
}
