/*
 * Throws a unit along a parabolic arc from its position to Args.Position over Args.Duration
 * seconds, peaking at Args.Height. The KnockedBack flag stops a second knockback from starting
 * while one runs; such a call just finishes at once.
 */
using System;
using System.Collections;
using TrollsModel.Rules;
using UnityEngine;

public class MoveKnockbackAbility : Ability
{
	public MoveKnockbackAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		return true;
	}

	protected override void DoAction()
	{
		if (this.Unit.KnockedBack)
		{
			this.OnFinishedAction();
		}
		else
		{
			base.StartPausableCoroutine(this.Action());
		}
	}

	private IEnumerator Action()
	{
		this.Unit.KnockedBack = true;
		Vector2 fromPoint = this.Unit.Position;
		Vector2 toPoint = this.Args.Position;
		float moveTime = this.Args.Duration;
		float maxHeight = this.Args.Height;
		if (this.Visual != null)
		{
			Vector3 restPosition = this.Visual.Transform.localPosition;
			float time = 0f;
			while (time < moveTime)
			{
				float t = time / moveTime;
				// 4h(t - t²) is 0 at both ends and h at t = 0.5; for h = 2 and t = 0.25 it gives
				// 1.5. After the loop, position and offset are set to their end values, since the
				// last frame may stop short.
				float height = 4f * maxHeight * (t - t * t);
				this.Unit.Position = Vector2.Lerp(fromPoint, toPoint, t);
				this.Visual.Transform.localPosition = restPosition + Vector3.up * height;
				this.Visual.DoAction(this);
				time += Time.deltaTime;
				yield return null;
			}
			this.Visual.Transform.localPosition = restPosition;
			this.Unit.Position = toPoint;
			this.Unit.Facing = this.Unit.DefaultFacing;
		}
		else
		{
			Log.Error("Ability", ErrorCode.MissingRequiredComponentStart, this.Unit.Name + " has null Visual during Knockback.", this);
		}
		this.OnFinishedAction();
		this.Unit.KnockedBack = false;
		yield break;
	}
}
