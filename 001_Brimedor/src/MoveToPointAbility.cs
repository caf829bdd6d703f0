/*
 * Moves a unit in a straight line over several frames, in a pausable coroutine, to a grid cell or,
 * when Args.UsePosition is set, to Args.Position. Trolls reserve their destination cell when the
 * action starts, and IsValid rejects a cell that is already reserved. It reports Slave priority,
 * and the lane-swap ability casts it as its movement step.
 */
using System;
using System.Collections;
using UnityEngine;

public class MoveToPointAbility : Ability
{
	private const float ChangeFacingThreshold = 0.1f;

	public MoveToPointAbility()
	{
	}

	public override AbilityPriority Priority
	{
		get
		{
			return AbilityPriority.Slave;
		}
	}

	public override bool IsValid(AbilityArgs args)
	{
		return base.IsValid(args) && (!(this.Unit is Troll) || !PausableSingleton<Stage>.Instance.Registry.IsReserved(args.Grid));
	}

	protected override void DoAction()
	{
		Troll troll = this.Unit as Troll;
		if (troll != null)
		{
			PausableSingleton<Stage>.Instance.Registry.Reserve(this.Args.Grid, troll);
		}
		base.StartPausableCoroutine(this.Action());
	}

	private IEnumerator Action()
	{
		Vector2 toPoint = (!this.Args.UsePosition) ? PausableSingleton<Stage>.Instance.Field.ToWorld(this.Args.Grid) : this.Args.Position;
		if (this.Visual == null)
		{
		}
		Vector2 fromPoint = this.Unit.Position;
		float distance = (toPoint - fromPoint).magnitude;
		// A zero distance gives a zero move time, so the loop is skipped and the unit just snaps
		// to the end point.
		float moveTime = distance / this.Speed;
		// Facing changes only when horizontal travel exceeds the threshold, so near-vertical moves keep the
		// current facing.
		if (Mathf.Abs(fromPoint.x - toPoint.x) > ChangeFacingThreshold)
		{
			this.Unit.Facing = ((fromPoint.x >= toPoint.x) ? TrollsModel.Facing.Left : TrollsModel.Facing.Right);
		}
		float time = 0f;
		float initSpeed = this.Speed;
		while (time < moveTime)
		{
			float t = time / moveTime;
			this.Unit.Position = Vector2.Lerp(fromPoint, toPoint, t);
			if (this.Visual != null)
			{
				this.Visual.DoAction(this);
			}
			// Move time is fixed from the speed at the start; scaling the clock by Speed /
			// initSpeed lets later speed changes apply mid-move, so doubling Speed halves the time
			// still left.
			time += this.deltaTime * this.Speed / initSpeed;
			yield return null;
		}
		this.Unit.Position = toPoint;
		this.Unit.Position = toPoint;
		this.Unit.Facing = this.Unit.DefaultFacing;
		this.OnFinishedAction();
		yield break;
	}
}
