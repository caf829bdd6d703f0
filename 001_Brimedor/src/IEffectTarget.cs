using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What an effect lands on: a unit, a list of units or a point.
/// </summary>
public interface IEffectTarget
{
    Unit Unit { get; }
    IList<Unit> Units { get; }
    Vector2 Position { get; }
    bool HasTarget { get; }
    int UnitCount { get; }
    Grid Grid { get; }
}
