using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Builds the unit matchers the targeting, projectiles and stage use. Areas are world rectangles:
/// rows are one unit apart, so a height below 1 keeps to one lane.
/// </summary>
public static class Matchers
{
    public static readonly IUnitMatcher AllUnitsInGridMatcher = new UnitGridMatcher(Grid.None, UnitSide.None, TargetingSelectionType.All);
    public static readonly IUnitMatcher AllTrollsInGridMatcher = new UnitGridMatcher(Grid.None, UnitSide.Trolls, TargetingSelectionType.All);
    public static readonly IUnitMatcher AllVikingsInGridMatcher = new UnitGridMatcher(Grid.None, UnitSide.Vikings, TargetingSelectionType.All);
    public static readonly IUnitMatcher LeftmostVikingInGridMatcher = new UnitGridMatcher(Grid.None, UnitSide.Vikings, TargetingSelectionType.LeftMost);

    public static IUnitMatcher CreateAreaMatcher(IEffectSource source, Vector2 center, float width, float height, UnitSide side, TargetingSelectionType selection, IEnumerable<string> categories = null, IEnumerable<Unit> ignore = null)
    {
        var size = new Vector2(width, height);
        return new UnitAreaMatcher(new Rect(center - size * 0.5f, size), side, selection, categories, ignore);
    }

    /// <summary>
    /// The source's own lane, from BackRange behind it to FrontRange ahead of it.
    /// </summary>
    public static IUnitMatcher CreateRangeMatcher(IEffectSource source, TargetingRule targeting, UnitSide side, TargetingSelectionType selection, IEnumerable<Unit> ignore)
    {
        return CreateRangeMatcher(source.Position, source.Facing, targeting.BackRange, targeting.FrontRange, 0.5f, side, selection, targeting.Categories, ignore);
    }

    /// <summary>
    /// Like the range matcher, but over the unit's lane and the lanes above and below it.
    /// </summary>
    public static IUnitMatcher CreateTrilaneRangeMatcher(Unit unit, float backRange, float frontRange, UnitSide side, TargetingSelectionType selection, IEnumerable<string> categories, IEnumerable<Unit> ignore)
    {
        return CreateRangeMatcher(unit.Position, unit.Facing, backRange, frontRange, 2.5f, side, selection, categories, ignore);
    }

    private static IUnitMatcher CreateRangeMatcher(Vector2 position, Facing facing, float backRange, float frontRange, float height, UnitSide side, TargetingSelectionType selection, IEnumerable<string> categories, IEnumerable<Unit> ignore)
    {
        float xMin = facing == Facing.Right ? position.x - backRange : position.x - frontRange;
        var area = new Rect(xMin, position.y - height * 0.5f, backRange + frontRange, height);
        return new UnitAreaMatcher(area, side, selection, categories, ignore);
    }

    public static IUnitMatcher CreateSideMatcher(UnitSide side, TargetingSelectionType selection)
    {
        return new UnitSideMatcher(side, selection, null, null);
    }

    public static IUnitMatcher CreateGridMatcher(Grid grid, UnitSide side, TargetingSelectionType selection)
    {
        return new UnitGridMatcher(grid, side, selection);
    }
}
