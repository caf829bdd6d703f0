/*
 * Moves a unit to another lane by casting its MoveToPointAbility and waiting for that cast to end,
 * then applies effects to the unit's target and finishes. The rule's swap-lane mode picks the
 * destination: a random lane in a range, the lane of a target found during IsValid, or by default
 * a neighbouring lane. IsValid stores that target in a field, so FindTarget mode needs validation
 * before the action runs. Interrupts are passed on to the move.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using TrollsModel.Rules;
using UnityEngine;

public class SwapLaneAbility : Ability
{
	private Ability move;

	private IEffectTarget target;

	public SwapLaneAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		if (!base.IsValid(args))
		{
			return false;
		}
		AbilityParametersSwapLaneRule swapLaneParameters = this.Rule.SwapLaneParameters;
		bool result;
		if (swapLaneParameters != null && swapLaneParameters.Mode == AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode.FindTarget)
		{
			this.target = this.FindTarget();
			result = this.target.HasTarget;
		}
		else
		{
			result = true;
		}
		return result;
	}

	protected override void DoAction()
	{
		base.StartPausableCoroutine(this.Action());
	}

	private IEnumerator Action()
	{
		Grid grid = this.Unit.Grid;
		int fromLane = grid.y;
		AbilityParametersSwapLaneRule swapLaneParameters = this.Rule.SwapLaneParameters;
		AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode mode = (swapLaneParameters == null) ? AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode.NextLane : swapLaneParameters.Mode;
		int toLane;
		switch (mode)
		{
		case AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode.RandomLane:
		{
			int minLane = (swapLaneParameters == null) ? 0 : swapLaneParameters.MinLane;
			int maxLane = (swapLaneParameters == null) ? PausableSingleton<Stage>.Instance.GeneratedLevel.Lane.MaxRow : swapLaneParameters.MaxLane;
			// Range with int bounds excludes its maximum, hence the +1; MinLane 0 and MaxLane 3
			// yield lanes 0 to 3 inclusive.
			toLane = UnityEngine.Random.Range(minLane, maxLane + 1);
			break;
		}
		case AbilityParametersSwapLaneRule.AbilityParametersSwapLaneMode.FindTarget:
		{
			toLane = this.target.Unit.Grid.y;
			break;
		}
		default:
			// Edge lanes have one neighbour: row 0 goes to 1, MaxRow goes to MaxRow - 1, and any
			// other row picks up or down with even odds.
			if (fromLane <= 0)
			{
				toLane = 1;
			}
			else if (fromLane >= PausableSingleton<Stage>.Instance.GeneratedLevel.Lane.MaxRow)
			{
				toLane = PausableSingleton<Stage>.Instance.GeneratedLevel.Lane.MaxRow - 1;
			}
			else
			{
				toLane = fromLane + ((UnityEngine.Random.value <= 0.5f) ? -1 : 1);
			}
			break;
		}
		// Staying in the same lane skips the move, but the effects below are still applied.
		if (toLane != this.Unit.Grid.y)
		{
			Vector2 toPos = this.Unit.Position;
			if (swapLaneParameters != null && swapLaneParameters.TargetColumn >= 0)
			{
				toPos = PausableSingleton<Stage>.Instance.Field.ToWorld(new Grid(swapLaneParameters.TargetColumn, toLane));
			}
			else
			{
				// Without a target column the unit steps one world unit forward in its facing and
				// takes the new lane's y.
				toPos.x += (this.Unit.Facing != TrollsModel.Facing.Right) ? -1 : 1;
				toPos.y = PausableSingleton<Stage>.Instance.Field.ToWorld(new Grid(0, toLane)).y;
			}
			this.move = this.Unit.GetComponent<MoveToPointAbility>();
			this.move.Cast(new AbilityArgs
			{
				UsePosition = true,
				Position = toPos,
				Index = 1
			});
			while (!this.move.FinishedCast)
			{
				yield return null;
			}
		}
		this.ApplyAbilityEffects(this.Unit.Target);
		this.OnFinishedAction();
		yield break;
	}

	protected override void DoInterrupt()
	{
		if (this.move)
		{
			this.move.Interrupt();
		}
		base.DoInterrupt();
	}
}
