/*
 * Captures a projectile's position, side, facing, damage bonus and critical chance at
 * construction; none of them is updated afterwards.
 */
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// An effect source where the source is a projectile
/// </summary>
public class ProjectileEffectSource : IEffectSource
{
    public ProjectileEffectSource(Vector2 position, UnitSide side, float damageBonus, float criticalChance, Facing facing)
    {
        // Grid is converted from the position once, here, so it stays the cell at launch.
        Grid = Stage.Instance.Field.ToGrid(position);
        Position = position;
        Side = side;
        DamageBonus = damageBonus;
        CriticalChance = criticalChance;
        Facing = facing;
    }

    /// <summary>
    /// No unit stands behind a projectile, so Unit is always null.
    /// </summary>
    public Unit Unit
    {
        get { return null; }
    }

    public Vector2 Position { get; private set; }

    public Grid Grid { get; private set; }

    public UnitSide Side { get; private set; }

    public Facing Facing { get; private set; }

    public float CriticalChance { get; private set; }

    public float DamageBonus  { get; private set; }

    public UnitSide EnemySide
    {
        get
        {
            // Trolls and Vikings oppose each other; any other side, such as None, has no enemy.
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

    public override string ToString()
    {
        return "{Source: Projectile, Grid=" + Grid + " Position=" + Position + "}";
    }
}
