/*
 * Plays the unit's action visual and then applies the ability's effects to the unit's target. A
 * ToMeleeVisual is checked first and driven by its SwitchState coroutine. Otherwise an
 * ActionVisual's clip is played once, and the wait lasts the clip length. With neither visual type
 * nothing starts. In both paths the action is reported finished before the effects are applied.
 */
using System;
using System.Collections;
using UnityEngine;

public class PlayAnimationAbility : DefaultAbility
{
	public PlayAnimationAbility()
	{
	}

	protected override void DoAction()
	{
		ToMeleeVisual toMeleeVisual = this.Visual as ToMeleeVisual;
		if (toMeleeVisual != null)
		{
			base.StartPausableCoroutine(this.Action(toMeleeVisual));
		}
		else
		{
			ActionVisual actionVisual = this.Visual as ActionVisual;
			if (actionVisual != null)
			{
				base.StartPausableCoroutine(this.Action(actionVisual));
			}
		}
	}

	private IEnumerator Action(ToMeleeVisual toMeleeVisual)
	{
		yield return base.StartCoroutine(toMeleeVisual.SwitchState());
		this.OnFinishedAction();
		this.ApplyAbilityEffects(this.Unit.Target);
		yield break;
	}

	private IEnumerator Action(ActionVisual actionVisual)
	{
		float seconds = actionVisual.Clip.length;
		actionVisual.PausableAnimation.Play(actionVisual.Clip, 1f, false, 0f);
		yield return base.WaitForSeconds(seconds);
		this.OnFinishedAction();
		this.ApplyAbilityEffects(this.Unit.Target);
		yield break;
	}
}
