using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// Where an effect comes from: its side, position and the bonuses it deals with.
/// </summary>
public interface IEffectSource
{
    Unit Unit { get; }
    Vector2 Position { get; }
    Grid Grid { get; }
    UnitSide Side { get; }
    UnitSide EnemySide { get; }
    float DamageBonus { get; }
    Facing Facing { get; }
    float CriticalChance { get; }
}
