/*
 * Teleports a unit to Args.Grid. During the action it is parked at column 20 of the target row,
 * and on finish it is placed on the grid cell, or on Args.Position when UsePosition is set. For
 * trolls the target cell is reserved, and a cell that is already reserved makes the cast invalid.
 */
using UnityEngine;

public class MoveTeleportationAbility : Ability
{
	public MoveTeleportationAbility()
	{
	}

	public override bool IsValid(AbilityArgs args)
	{
		return !(this.Unit is Troll) || !PausableSingleton<Stage>.Instance.Registry.IsReserved(args.Grid);
	}

	protected override void DoCast()
	{
		base.DoCast();
	}

	protected override void DoAction()
	{
		base.DoAction();
		if (this.Unit is Troll)
		{
			PausableSingleton<Stage>.Instance.Registry.Reserve(this.Args.Grid, this.Unit as Troll);
		}
		this.Unit.Position = PausableSingleton<Stage>.Instance.Field.ToWorld(new Grid(20, this.Args.Grid.y));
	}

	protected override void DoFinish()
	{
		Vector2 position = (!this.Args.UsePosition) ? PausableSingleton<Stage>.Instance.Field.ToWorld(this.Args.Grid) : this.Args.Position;
		this.Unit.Position = position;
		this.Unit.Position = position;
		base.DoFinish();
	}
}
