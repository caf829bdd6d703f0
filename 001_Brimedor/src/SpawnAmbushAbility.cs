/*
 * Leaves its action entirely to the base ability's DoAction.
 */
using UnityEngine;

public class SpawnAmbushAbility : Ability
{
	public SpawnAmbushAbility()
	{
	}

	protected override void DoAction()
	{
		base.DoAction();
	}
}
