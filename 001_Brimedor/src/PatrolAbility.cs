/*
 * Passes validation whenever the base check does. Each action waits one frame in a pausable
 * coroutine before reporting itself finished.
 */
using System;
using System.Collections;
using UnityEngine;

public class PatrolAbility : Ability
{
	public PatrolAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		if (!base.IsValid(args))
		{
			return false;
		}
		return true;
	}

	protected override void DoAction()
	{
		base.StartPausableCoroutine(this.Action());
	}

	private IEnumerator Action()
	{
		yield return null;
		this.OnFinishedAction();
		yield break;
	}
}
