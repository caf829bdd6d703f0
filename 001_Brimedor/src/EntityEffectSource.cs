/*
 * Presents an entity as an effect source with a side fixed at construction, while position, grid
 * and facing are read live from the entity. It adds no damage bonus or critical chance, and Unit
 * is null when the entity is not a Unit.
 */
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// An effect source which refers to an entity
/// </summary>
public class EntityEffectSource : IEffectSource
{
    public EntityEffectSource(Entity entity, UnitSide side)
    {
        Entity = entity;
        Side = side;
    }

    public Entity Entity { get; private set; }

    public UnitSide Side { get; private set; }

    public Unit Unit
    {
        get { return Entity as Unit; }
    }

    public UnitSide EnemySide
    {
        get
        {
            // Trolls and Vikings oppose each other; any other side has no enemy.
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
        get { return Entity.Position; }
    }

    public Grid Grid
    {
        get { return Entity.Grid; }
    }

    public float DamageBonus
    {
        get { return 0; }
    }

    public Facing Facing
    {
        get { return Entity.Facing; }
    }

    public float CriticalChance
    {
        get { return 0; }
    }

    public override string ToString()
    {
        return "{Source: Entity=" + Entity + "}";
    }
}
