/*
 * Stands for the absence of a target. The private constructor leaves Default as the only instance,
 * which reports no unit, a null unit list, zero units, the origin position and Grid.None.
 */
using System.Collections.Generic;
using TrollsModel.Rules;
using UnityEngine;

public class NoEffectTarget : IEffectTarget
{
    private NoEffectTarget()
    {
    }

    public static readonly IEffectTarget Default = new NoEffectTarget();

    public Unit Unit
    {
        get { return null; }
    }

    public IList<Unit> Units
    {
        get { return null; }
    }

    public Vector2 Position
    {
        get { return Vector2.zero; }
    }

    public bool HasTarget
    {
        get { return false; }
    }

    public int UnitCount
    {
        get { return 0; }
    }

    public Grid Grid
    {
        get { return Grid.None; }
    }

    public override string ToString()
    {
        return "{Target: None}";
    }
}
