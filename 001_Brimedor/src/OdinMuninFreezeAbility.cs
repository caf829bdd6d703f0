/*
 * Runs a raven-then-freeze combo. At cast it locks onto the target unit's grid, then sends the
 * raven with Index 1 to that cell's world position. Once the raven cast finishes, it casts the
 * freeze ability on the same grid and position. IsValid needs a target found from the unit's
 * source, target and the rule's targeting. Args.State tracks progress (0 raven, 1 freeze, 2 done),
 * and an interrupt is passed to whichever sub-abilities were fetched.
 */
using System;
using System.Collections;
using TrollsModel.Rules;
using UnityEngine;

public class OdinMuninFreezeAbility : Ability
{
	private Ability sendRaven;

	private Ability freeze;

	public OdinMuninFreezeAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		bool result = false;
		if (!base.IsValid(args))
		{
		}
		else
		{
			result = Targeting.FindTarget(this.Unit.Source, this.Unit.Target, this.Rule.Targeting, null).HasTarget;
		}
		return result;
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
				Index = 1,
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
			this.freeze = this.Unit.GetComponent<OdinFreezeAbility>();
			this.freeze.Cast(new AbilityArgs
			{
				Position = this.Args.Position,
				Grid = this.Args.Grid
			});
			while (!this.freeze.FinishedAction)
			{
				yield return null;
			}
			// Marked done after the freeze action ends but before its cast ends, so running Action
			// again casts the freeze only once.
			this.Args.State = 2;
			while (!this.freeze.FinishedCast)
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
		if (this.freeze)
		{
			this.freeze.Interrupt();
		}
		base.DoInterrupt();
	}

	private enum State
	{
		Start,
		Freeze,
		Finished
	}
}
