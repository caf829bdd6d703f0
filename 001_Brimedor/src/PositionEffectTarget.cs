using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An effect target of a specific point
/// </summary>
public class PositionEffectTarget : IEffectTarget
{
    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="grid">Targeted grid</param>
    public PositionEffectTarget(Grid grid)
    {
        Position = Stage.Instance.Field.ToWorld(grid);
    }

    /// <summary>
    /// Creates a new instance.
    /// </summary>
    /// <param name="position">Targeted position</param>
    public PositionEffectTarget(Vector2 position)
    {
        Position = position;
    }

    /// <summary>
    /// A point target carries no units: Unit and Units are null and UnitCount is zero, so callers
    /// must check before iterating.
    /// </summary>
    public Unit Unit
    {
        get { return null; }
    }

    public IList<Unit> Units
    {
        get { return null; }
    }

    public Vector2 Position { get; private set; }

    /// <summary>
    /// Always reports a target, even with no units, so effects aimed at an empty spot still apply.
    /// </summary>
    public bool HasTarget
    {
        get { return true; }
    }
    
    public int UnitCount
    {
        get { return 0; }
    }

    /// <summary>
    /// Recomputed from Position on each read, so it tracks MoveTo without extra bookkeeping.
    /// </summary>
    public Grid Grid
    {
        get { return Stage.Instance.Field.ToGrid(Position); }
    }

    /// <summary>
    /// Moves this target to new position.
    /// </summary>
    /// <param name="position">New position to move to</param>
    public void MoveTo(Vector2 position)
    {
        Position = position;
    }

    public override string ToString()
    {
        return "{Target: Position=" + Position + "}";
    }
}
