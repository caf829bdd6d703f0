/*
 * Valid when the base check passes and a target exists. Casting clamps a negative Args.Index to 0,
 * so -1 becomes 0, before the base cast runs.
 */
using System;
using TrollsModel.Rules;
using UnityEngine;

public class ReincarnateAbility : Ability
{
	public ReincarnateAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		return base.IsValid(args) && this.HasTarget();
	}

	protected override void DoCast()
	{
		this.Args.Index = ((this.Args.Index >= 0) ? this.Args.Index : 0);
		base.DoCast();
	}

	protected override void DoAction()
	{
		base.DoAction();
		this.Reincarnate();
	}

	private void Reincarnate()
	{
	}

	public override void OnDie(DeathArgs args)
	{
	}
}
