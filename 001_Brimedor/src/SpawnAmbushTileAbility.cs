/*
 * Action behaviour is inherited unchanged; DoAction only calls the base.
 */
using UnityEngine;

public class SpawnAmbushTileAbility : Ability
{
	public SpawnAmbushTileAbility()
	{
	}

	protected override void DoAction()
	{
		base.DoAction();
	}
}
