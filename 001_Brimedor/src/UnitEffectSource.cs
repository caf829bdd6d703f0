/*
 * Presents a unit as an effect source, reading side, position, grid, facing and damage bonus from
 * the unit on every access so they follow its current state. Critical chance comes from the unit's
 * rule.
 */
using System;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// An effect source which refers to an unit
/// </summary>
public class UnitEffectSource : IEffectSource
{
    public UnitEffectSource(Unit unit)
    {
        // A null unit is rejected here because every property dereferences Unit.
        if (unit == null)
        {
            throw new ArgumentNullException("unit");
        }
        Unit = unit;
    }

    public Unit Unit { get; private set; }

    public UnitSide Side
    {
        get { return Unit.Side; }
    }

    public UnitSide EnemySide
    {
        get
        {
            // Trolls and Vikings oppose each other; other sides get None.
            switch (Side)
            {
                case UnitSide.Trolls:
                    return UnitSide.Vikings;
                case UnitSide.Vikings:
                    return UnitSide.Trolls;
                default:
                    return UnitSide.None;
            }
        }
    }

    public Vector2 Position
    {
        get { return Unit.Position; }
    }

    public Grid Grid
    {
        get { return Unit.Grid; }
    }

    public float DamageBonus
    {
        get { return Unit.DamageBonus; }
    }

    public Facing Facing
    {
        get { return Unit.Facing; }
    }

    public float CriticalChance
    {
        get { return Unit.Rule.CriticalChance; }
    }

    public override string ToString()
    {
        return "{Source: Unit=" + Unit + "}";
    }
}
