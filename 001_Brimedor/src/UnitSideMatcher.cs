using System.Collections.Generic;
using System.Linq;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Matches living, targetable units of one side (None matches both) that carry one of the given
/// categories and are not ignored. Null or empty categories match any unit.
/// </summary>
public class UnitSideMatcher : IUnitMatcher
{
    private readonly IEnumerable<string> categories;
    private IEnumerable<Unit> ignored;

    public UnitSideMatcher(UnitSide side, TargetingSelectionType selection, IEnumerable<string> categories, IEnumerable<Unit> ignore)
    {
        Side = side;
        Selection = selection;
        this.categories = categories;
        ignored = ignore;
    }

    public UnitSide Side { get; private set; }
    public TargetingSelectionType Selection { get; private set; }

    public virtual bool Match(Unit unit)
    {
        if (unit == null || unit.Dead || !unit.Targetable)
        {
            return false;
        }

        if (Side != UnitSide.None && unit.Side != Side)
        {
            return false;
        }

        if (categories != null && categories.Any())
        {
            var unitCategories = unit.UnitRule.Categories;
            if (unitCategories == null || !categories.Any(unitCategories.Contains))
            {
                return false;
            }
        }

        return ignored == null || !ignored.Contains(unit);
    }

    public virtual void MoveTo(Vector2 position)
    {
    }

    public void Ignore(IEnumerable<Unit> units)
    {
        ignored = units;
    }
}
