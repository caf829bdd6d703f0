/*
 * A source standing for no one: no unit, zero position and grid, no side or enemy, no bonuses, and
 * facing right. The private constructor makes Default the only instance.
 */
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// A ghost effect source
/// </summary>
public class NoEffectSource : IEffectSource
{
    private NoEffectSource()
    {
    }

    public static readonly NoEffectSource Default = new NoEffectSource();

    public Unit Unit
    {
        get { return null; }
    }

    public Vector2 Position
    {
        get { return Vector2.zero; }
    }

    public Grid Grid
    {
        get { return Grid.Zero; }
    }

    public UnitSide Side
    {
        get { return UnitSide.None; }
    }

    public UnitSide EnemySide
    {
        get { return UnitSide.None; }
    }

    public float DamageBonus
    {
        get { return 0; }
    }

    public Facing Facing
    {
        get { return Facing.Right; }
    }

    public float CriticalChance
    {
        get { return 0; }
    }

    public override string ToString()
    {
        return "{Source: None}";
    }
}
