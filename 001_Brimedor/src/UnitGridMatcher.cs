using System.Collections.Generic;
using TrollsModel.Rules;

/// <summary>
/// A side matcher limited to units standing in one cell, or anywhere inside the field for
/// Grid.None.
/// </summary>
public class UnitGridMatcher : UnitSideMatcher
{
    private readonly Grid grid;

    public UnitGridMatcher(Grid grid, UnitSide side, TargetingSelectionType selection)
        : base(side, selection, null, null)
    {
        this.grid = grid;
    }

    public override bool Match(Unit unit)
    {
        if (!base.Match(unit))
        {
            return false;
        }

        return grid.Equals(Grid.None) ? Stage.Instance.Field.Contains(unit.Grid) : unit.Grid.Equals(grid);
    }
}
