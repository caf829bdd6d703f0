using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// A side matcher limited to units whose bounds overlap a world rectangle; MoveTo re-centres it.
/// </summary>
public class UnitAreaMatcher : UnitSideMatcher
{
    private Rect area;

    public UnitAreaMatcher(Rect area, UnitSide side, TargetingSelectionType selection, IEnumerable<string> categories, IEnumerable<Unit> ignore)
        : base(side, selection, categories, ignore)
    {
        this.area = area;
    }

    public override bool Match(Unit unit)
    {
        return base.Match(unit) && unit.Bounds.Overlaps(area);
    }

    public override void MoveTo(Vector2 position)
    {
        area.center = position;
    }
}
