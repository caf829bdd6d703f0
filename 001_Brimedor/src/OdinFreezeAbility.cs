/*
 * On action applies this ability's effects to a position target built from Args.Grid; every cast
 * is valid.
 */
using TrollsModel;
using UnityEngine;

public class OdinFreezeAbility : Ability
{
	private const float UnitTargetRadius = 0.45f;

	public OdinFreezeAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		return true;
	}

	protected override void DoAction()
	{
		base.DoAction();
		this.ApplyAbilityEffects(new PositionEffectTarget(this.Args.Grid));
	}
}
