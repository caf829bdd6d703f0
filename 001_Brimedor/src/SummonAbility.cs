/*
 * Relies on the base ability; the action override just calls base.
 */
using UnityEngine;

public class SummonAbility : Ability
{
	public SummonAbility()
	{
	}

	protected override void DoAction()
	{
		base.DoAction();
	}
}
