/*
 * Holds a serialized weight that defaults to 1. IsValid is true unless a subclass overrides it.
 */
using System;
using UnityEngine;

[Serializable]
public class WeightedEntry : IWeightedEntry
{
	[SerializeField]
	[Count(typeof(WeightedEntry), typeof(float), "%")]
	private float weight = 1f;

	public float Weight
	{
		get
		{
			return weight;
		}
		set
		{
			weight = value;
		}
	}

	public virtual bool IsValid
	{
		get
		{
			return true;
		}
	}
}
