/*
 * Targets a non-empty list of units at a given position, as used for broadcast effects. Unit is
 * the first list element, Grid is recomputed from Position on every read, and HasTarget is always
 * true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// An effect target of broad cast effect
/// </summary>
public class UnitListEffectTarget : IEffectTarget
{
    public UnitListEffectTarget(IList<Unit> units, Vector2 position)
    {
        if (units == null)
        {
            throw new ArgumentNullException("units");
        }
        // Rejecting an empty list keeps Units[0] and the separator trim in ToString valid.
        if (units.Count == 0)
        {
            throw new ArgumentException("units.Count == 0");
        }
        Units = units;
        Position = position;
    }

    public int UnitCount
    {
        get { return Units.Count; }
    }

    public Unit Unit
    {
        get { return Units[0]; }
    }

    public IList<Unit> Units { get; private set; }

    public Vector2 Position { get; private set; }

    public Grid Grid
    {
        get { return Stage.Instance.Field.ToGrid(Position); }
    }

    public bool HasTarget
    {
        get { return true; }
    }

    public override string ToString()
    {
        var text = new StringBuilder();
        text.Append("{Target: Units=[");
        foreach (var unit in Units)
        {
            text.Append(unit.Name).Append(", ");
        }
        // Drops the trailing separator: units A and B build "A, B, " and end as "A, B".
        text.Length -= 2;
        text.Append("] Position=" + Position + "}");

        return text.ToString();
    }
}
