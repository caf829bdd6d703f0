/*
 * Wraps one unit as an effect target and rejects a null unit on construction. A dead unit still
 * counts as one unit but reports no target and Grid.None.
 */
using System;
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

public class UnitEffectTarget : IEffectTarget
{
    public UnitEffectTarget(Unit unit)
    {
        if (unit == null)
            throw new ArgumentNullException("unit");
        this.Unit = unit;
    }

    public Unit Unit { get; private set; }

    public IList<Unit> Units
    {
        // Builds a new one-element list on every read.
        get { return new List<Unit> {Unit}; }
    }

    public int UnitCount
    {
        get { return 1; }
    }

    public Grid Grid
    {
        get { return HasTarget ? Unit.Grid : Grid.None; }
    }

    public Vector2 Position
    {
        get { return Unit.Position; }
    }

    public bool HasTarget
    {
        get { return Unit != null && !Unit.Dead; }
    }

    public override string ToString()
    {
        return string.Format("{{Target: Unit={0}}}", HasTarget ? ((BehaviourExt) Unit).Name : "null");
    }
}
