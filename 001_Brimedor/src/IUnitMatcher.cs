using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Filters units for the registry; Selection tells the registry which of the matches to return.
/// </summary>
public interface IUnitMatcher
{
    UnitSide Side { get; }
    TargetingSelectionType Selection { get; }
    bool Match(Unit unit);
    void MoveTo(Vector2 position);
    void Ignore(IEnumerable<Unit> units);
}
