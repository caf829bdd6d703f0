/*
 * Abstract base for fired entities, holding its side, the enemy side, critical chance and damage
 * bonus, with Initialize given caster, target, spawn rule and row shift.
 */
using TrollsModel;
using TrollsModel.Rules;

public abstract class Projectile : Entity
{
	protected UnitSide Side { get; set; }
	protected UnitSide EnemySide { get; set; }

	protected float CriticalChance { get; set; }
	protected float DamageBonus { get; set; }

	public abstract void Initialize(IEffectSource caster, IEffectTarget effectTarget, ApplySpawnRule spawn, int rowShift);
}
