/*
 * An integer value label that refreshes on Start, compares values with ==, and resets its Format
 * to whole numbers with group separators.
 */
using System;
using UnityEngine;

[Serializable]
public class IntLabel : Brimedor.UI.ValueLabel<int>
{
	public void Start()
	{
		UpdateLayout();
	}

	protected override bool IsEqual(int thisValue, int thatValue)
	{
		return thatValue == thisValue;
	}

	public override void Reset()
	{
		base.Reset();
		Format = "{0:N0}";
	}
}
