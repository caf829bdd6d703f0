/*
 * Always valid. On action it plays the visual if one is attached, then runs a coroutine that waits
 * for the ability's Duration in seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OdinThrowSpearAbility : Ability
{
	public OdinThrowSpearAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		return true;
	}

	protected override void DoAction()
	{
		if (this.Visual)
		{
			this.Visual.DoAction(this);
		}
		base.StartPausableCoroutine(this.Action());
	}

	private void AreaHit()
	{
	}

	private IEnumerator Action()
	{
		yield return base.WaitForSeconds(this.Duration);
		yield break;
	}
}
