using System;
using UnityEngine;

/// <summary>
/// A weighted entry that names a stage. It counts as valid when a stage name is set.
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
			// Valid when a stage name is set.
			return !string.IsNullOrEmpty(stageName);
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
