/*
 * Carries the details of one hit: source, attack type, damage, attacker, ability, one-shot flag,
 * death, status effect with its tick count, and flags for item, injured and melee-reflect
 * handling. OnHit and OnDamage read through to AttackRule and are null when no rule is set.
 */
using TrollsModel;
using TrollsModel.Rules;

public class HitArgs
{
	public IEffectSource Source;
	public AttackType AttackType;
	public int Damage;
	public Unit Attacker;
	public Ability Ability;

	public bool OneShot;
	public Death Death;

	public StatusEffectMask StatusEffect;
	public int StatusEffectTickCount;

	public bool IgnoreItem;

	/// <summary>
	/// Unlike the full constructor, this one leaves TriggerInjured and TriggerMeleeReflect false.
	/// </summary>
	public HitArgs()
	{
	}

	public HitArgs(AttackType attackType, bool isOneShot, int damage, Death death, Unit unit, Ability ability)
	{
		AttackType = attackType;
		OneShot = isOneShot;
		Damage = damage;
		Death = death;
		Attacker = unit;
		Ability = ability;
		StatusEffect = StatusEffectMask.None;
		StatusEffectTickCount = 0;
		IgnoreItem = false;
		TriggerInjured = true;
		TriggerMeleeReflect = true;
	}

	public bool TriggerMeleeReflect
	{
		get;
		set;
	}

	public bool TriggerInjured
	{
		get;
		set;
	}

	public ApplyAttackRule AttackRule
	{
		get;
		set;
	}

	public OnAttackRule OnHit
	{
		get
		{
			return AttackRule != null ? AttackRule.OnHit : null;
		}
	}

	public OnAttackRule OnDamage
	{
		get
		{
			return AttackRule != null ? AttackRule.OnDamage : null;
		}
	}

	public override string ToString()
	{
		return "HitArgs: (Attacker: " + Attacker + ", Ability: " + Ability + ")";
	}
}
