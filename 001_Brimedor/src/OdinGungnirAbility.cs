/*
 * Runs a two-step combo. At cast it locks onto the target unit's grid, then sends the raven to
 * that cell's world position and waits until the raven cast finishes. Next it casts the spear and
 * waits for it. Action checks Args.State (0 raven, 1 spear, 2 done) so steps already passed are
 * skipped, and DoInterrupt forwards the interrupt to whichever sub-ability was fetched.
 */
using System;
using System.Collections;
using TrollsModel.Rules;
using UnityEngine;

public class OdinGungnirAbility : Ability
{
	private Ability sendRaven;

	private Ability throwSpear;

	public OdinGungnirAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		return base.IsValid(args) && this.HasTarget();
	}

	protected override void DoCast()
	{
		Unit unit = this.FindTargetUnit();
		this.Args.Grid = unit.Grid;
		base.DoCast();
	}

	protected override void DoAction()
	{
		base.DoAction();
		base.StartPausableCoroutine(this.Action());
	}

	private IEnumerator Action()
	{
		if (this.Args.State == 0)
		{
			this.Args.State = 1;
			this.Args.Position = PausableSingleton<Stage>.Instance.Field.ToWorld(this.Args.Grid);
			this.sendRaven = this.Unit.GetComponent<OdinSendRavenAbility>();
			AbilityArgs state = new AbilityArgs
			{
				Index = 0,
				Position = this.Args.Position
			};
			this.sendRaven.Cast(state);
			while (!this.sendRaven.FinishedCast)
			{
				yield return null;
			}
		}
		if (this.Args.State == 1)
		{
			this.throwSpear = this.Unit.GetComponent<OdinThrowSpearAbility>();
			this.throwSpear.Cast(new AbilityArgs
			{
				Position = this.Args.Position,
				Grid = this.Args.Grid
			});
			while (!this.throwSpear.FinishedAction)
			{
				yield return null;
			}
			// State becomes 2 as soon as the spear's action ends, before its cast ends, so running
			// Action again does not recast the spear.
			this.Args.State = 2;
			while (!this.throwSpear.FinishedCast)
			{
				yield return null;
			}
		}
		this.OnFinishedAction();
		yield break;
	}

	protected override void DoInterrupt()
	{
		if (this.sendRaven)
		{
			this.sendRaven.Interrupt();
		}
		if (this.throwSpear)
		{
			this.throwSpear.Interrupt();
		}
		base.DoInterrupt();
	}

	private enum State
	{
		Start,
		ThrowSpear,
		Finished
	}
}
