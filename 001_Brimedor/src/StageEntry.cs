using System;
using UnityEngine;

/// <summary>
/// A weighted entry that names a stage. It counts as valid only outside play mode.
/// </summary>
[Serializable]
public class StageEntry : WeightedEntry
{
	[SerializeField]
	[RequiredField]
	private string stageName;

	public override bool IsValid
	{
		get
		{
			// Valid only while not playing, so play-time weighted picks treat every entry as
			// invalid.
			return !Application.isPlaying;
		}
	}

	public string StageName
	{
		get
		{
			return stageName;
		}
	}

	public override string ToString()
	{
		return "StageEntry Stage: " + StageName + ", valid: " + IsValid;
	}
}
