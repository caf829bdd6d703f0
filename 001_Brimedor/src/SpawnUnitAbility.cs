/*
 * Finds the effect target during validation and keeps it in a field, so a cast uses the target
 * from the last IsValid call. Casting plays the ActionVisual clip and applies the effects right
 * away. It then waits the clip length and reports the action finished. With no ActionVisual the
 * cast starts nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

public class SpawnUnitAbility : Ability
{
	private IEffectTarget target;

	public SpawnUnitAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		this.target = Targeting.FindTarget(this.Unit.Source, this.Unit.Target, this.Rule.Targeting, null);
		return base.IsValid(args) && this.target != NoEffectTarget.Default;
	}

	protected override void DoCast()
	{
		ActionVisual actionVisual = this.Visual as ActionVisual;
		if (actionVisual != null)
		{
			base.StartPausableCoroutine(this.Action(actionVisual));
		}
		else
		{
		}
	}

	private IEnumerator Action(ActionVisual actionVisual)
	{
		float seconds = actionVisual.Clip.length;
		actionVisual.PausableAnimation.Play(actionVisual.Clip, 1f, false, 0f);
		this.ApplyAbilityEffects(this.target);
		yield return base.WaitForSeconds(seconds);
		this.OnFinishedAction();
		yield break;
	}

	protected override void DoAction()
	{
		base.DoAction();
	}
}
