/*
 * IsValid returns false for any arguments, so validation never passes here. The action waits one
 * frame, then reports finished. SpeedUp sets the speeded flag and SpeedDown clears it; interrupt
 * calls SpeedDown before the base interrupt.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RaidAbility : Ability
{
	private Grid idleGrid;

	private bool speeded;

	public RaidAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		bool result = false;
		if (!base.IsValid(args))
		{
		}
		return result;
	}

	private void SpeedUp()
	{
		if (!this.speeded)
		{
			this.speeded = true;
		}
	}

	private void SpeedDown()
	{
		if (this.speeded)
		{
			this.speeded = false;
		}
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

	protected override void DoInterrupt()
	{
		this.SpeedDown();
		base.DoInterrupt();
	}

	private enum State
	{
		Start,
		FindTarget,
		MoveToTarget,
		Return,
		Finished
	}
}
