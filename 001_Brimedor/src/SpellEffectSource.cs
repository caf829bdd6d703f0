/*
 * A troll-side source with no unit, no bonuses and right facing, whose position can be moved by
 * MoveTo. Default, built by the private constructor, starts at the zero position.
 */
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// An effect source where the source is an spell caster
/// </summary>
public class SpellEffectSource : IEffectSource
{
    private SpellEffectSource()
    {
    }

    /// <summary>
    /// This constructor sets only Position; Grid keeps its default value until MoveTo is called.
    /// </summary>
    public SpellEffectSource(Vector2 position)
    {
        Position = position;
    }

    public static readonly SpellEffectSource Default = new SpellEffectSource();

    public Unit Unit
    {
        get { return null; }
    }

    public Vector2 Position { get; private set; }

    public Grid Grid { get; private set; }

    public UnitSide Side
    {
        get { return UnitSide.Trolls; }
    }

    public UnitSide EnemySide
    {
        get { return UnitSide.Vikings; }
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

    /// <summary>
    /// Moves the caster to a new location.
    /// </summary>
    /// <param name="position">New position</param>
    public void MoveTo(Vector2 position)
    {
        // MoveTo updates Grid and Position together so the two stay consistent.
        Grid = Stage.Instance.Field.ToGrid(position);
        Position = position;
    }

    public override string ToString()
    {
        return "{Source: Spell, Grid=" + Grid + " Position=" + Position + "}";
    }
}
