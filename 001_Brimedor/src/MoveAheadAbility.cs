/*
 * Walks a unit forward along its facing each tick and sidesteps into a neighbouring lane when the
 * cell at its leading edge holds a viking whose tile blocks vikings. A private three-state machine
 * drives it: Advancing moves and probes for blockers, and Waiting pauses one second with the
 * animation stopped. Swapping keeps moving forward while stepping vertically toward the chosen
 * lane, then returns to Advancing. DoAction is the per-tick entry point, and all progress lives in
 * the instance fields.
 */
using System;
using System.Linq;
using TrollsModel.Rules;
using UnityEngine;

public class MoveAheadAbility : Ability
{
	private MoveAheadAbility.SwapLaneState state;

	private float swapDelay;

	private Vector2 targetLaneSwapPosition;

	private Grid lastGrid;

	public MoveAheadAbility()
	{
	}

	private MoveAheadAbility.SwapLaneState State
	{
		get
		{
			return this.state;
		}
		set
		{
			if (this.state != value)
			{
			}
			this.state = value;
		}
	}

	public override bool IsValid(AbilityArgs args)
	{
		return true;
	}

	protected override void DoAction()
	{
		if (this.State == MoveAheadAbility.SwapLaneState.Advancing)
		{
			// The probe point is the left edge (xMin) of the unit's bounds, and the blocker search
			// runs only when that point enters a cell different from lastGrid.
			Grid grid = PausableSingleton<Stage>.Instance.Field.ToGrid(new Vector2(this.Unit.Bounds.xMin, this.Unit.Bounds.y));
			if (!this.lastGrid.Equals(grid))
			{
				this.lastGrid = grid;
				bool blocked = PausableSingleton<Stage>.Instance.Registry.FindVikings(Matchers.AllUnitsInGridMatcher).Any((Viking entry) => entry.Grid.Equals(grid) && entry.UnitRule.Tile != null && entry.UnitRule.Tile.BlockVikings);
				if (blocked)
				{
					this.State = MoveAheadAbility.SwapLaneState.Waiting;
					this.swapDelay = 1f;
					this.targetLaneSwapPosition = this.Unit.Position;
					// Target x is one world unit ahead; target y is one lane away: row 0 goes to
					// row 1, the last row goes to Size.y - 2, and any middle row picks up or down
					// with even odds.
					this.targetLaneSwapPosition.x += ((this.Unit.Facing != TrollsModel.Facing.Right) ? -1 : 1);
					if (grid.y == 0)
					{
						this.targetLaneSwapPosition.y = PausableSingleton<Stage>.Instance.Field.ToWorld(new Grid(0, 1)).y;
					}
					else if (grid.y == PausableSingleton<Stage>.Instance.Field.Size.y - 1)
					{
						this.targetLaneSwapPosition.y = PausableSingleton<Stage>.Instance.Field.ToWorld(new Grid(0, PausableSingleton<Stage>.Instance.Field.Size.y - 2)).y;
					}
					else
					{
						int laneStep = (UnityEngine.Random.value <= 0.5f) ? -1 : 1;
						this.targetLaneSwapPosition.y = PausableSingleton<Stage>.Instance.Field.ToWorld(new Grid(0, grid.y + laneStep)).y;
					}
					this.Unit.Settings.PausableAnimation.Stop();
				}
			}
		}
		if (this.State == MoveAheadAbility.SwapLaneState.Waiting)
		{
			// With deltaTime 0.25 the one-second delay runs out after four ticks; the unit stays
			// put meanwhile because the forward step below is skipped while Waiting.
			this.swapDelay -= this.deltaTime;
			if (this.swapDelay <= 0f)
			{
				this.swapDelay = 0f;
				this.State = MoveAheadAbility.SwapLaneState.Swapping;
				this.Unit.Settings.PausableAnimation.ActiveAbilityOnCooldown = false;
			}
		}
		if (this.State != MoveAheadAbility.SwapLaneState.Waiting)
		{
			this.Unit.Position += ((this.Unit.Facing != TrollsModel.Facing.Left) ? Vector2.right : (-Vector2.right)) * this.Speed * this.deltaTime;
		}
		if (this.State == MoveAheadAbility.SwapLaneState.Swapping)
		{
			// The vertical step uses the forward speed; once the remaining gap is smaller than one
			// step, y snaps to the lane and the state returns to Advancing, so it never
			// overshoots. Example: gap 0.3 with step 0.5 snaps at once.
			float gap = this.targetLaneSwapPosition.y - this.Unit.Position.y;
			float step = this.Speed * this.deltaTime;
			if (Mathf.Abs(gap) < step)
			{
				this.Unit.Position = new Vector2(this.Unit.Position.x, this.targetLaneSwapPosition.y);
				this.State = MoveAheadAbility.SwapLaneState.Advancing;
				this.targetLaneSwapPosition = Vector2.zero;
			}
			else
			{
				this.Unit.Position = new Vector2(this.Unit.Position.x, this.Unit.Position.y + step * Mathf.Sign(gap));
			}
		}
		if (this.State == MoveAheadAbility.SwapLaneState.Swapping || this.State == MoveAheadAbility.SwapLaneState.Advancing)
		{
			if (this.Visual)
			{
				this.Visual.DoAction(this);
			}
		}
	}

	private enum SwapLaneState
	{
		Advancing,
		Waiting,
		Swapping
	}
}
