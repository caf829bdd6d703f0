/*
 * Moves the object to the ability's target position, at the front-layer depth of its grid row.
 */
using UnityEngine;

public class FallingSpearAnimation : PausableCoroutineBehaviour
{
	public void SetAbility(Ability ability)
	{
		Transform.SetXY(ability.Args.Position);
		Transform.SetZ(ZSorter.GetFrontLayerZ(ability.Args.Grid.y));
	}
}
