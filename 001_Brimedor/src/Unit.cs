/*
 * Runs one combat unit on the stage: its hit points, buffs and status effects, damage and healing,
 * death, carried items, attached units, and its mojo and gold income. Awake builds the BuffSet and
 * Start subscribes to its status events. AddUnitToStage reads Rule, which OnRulesChanged loads, to
 * set the health floor and the starting hit points. Damage comes in through Hit, which calls DoHit
 * for curse, shield, leech and the hit-point change, then runs either Kill or the reflect and
 * injured triggers. Status flags raised or cleared by the BuffSet drive the freeze, shock, stun
 * and invisibility visuals, and Update handles lifetime, cover expiry and income.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Brimedor;
using Object = UnityEngine.Object;

public class Unit : Entity
{
	/// <summary>
	/// Holds the renderers Hide turned off, so Show re-enables exactly those and then empties the
	/// list.
	/// </summary>
	private readonly List<Renderer> renders = new List<Renderer>();
	[NonSerialized]
	private UnitSettings settings;

	[NonSerialized]
	private AI ai;

	[NonSerialized]
	private UnitRule unitRule;
	public bool IsPreSpawned;
	public bool KnockedBack;
	public bool AutomaticDamageFace = true;
	/// <summary>
	/// Nesting counter for Lock and UnLock. Locked reads true while it is above zero, and UnLock
	/// clamps at zero, so an extra UnLock cannot leave it negative.
	/// </summary>
	private int lockCount;
	/// <summary>
	/// Floor applied by the HitPoints setter. AddUnitToStage derives it from Rule.MinimumHealth.
	/// </summary>
	[NonSerialized]
	private int minimumHitPoints;
	public float LastHitTime;
	private bool dead;
	private GameObject item;
	private GameObject detachedItem;
	public float LastCastTime;
	public float LastCoverTime;
	/// <summary>
	/// Together with LastCoverTime it sets when Update clears Covered: once stage time passes
	/// LastCoverTime + coverPeriod.
	/// </summary>
	private float coverPeriod;

	/// <summary>
	/// Created when Freeze is applied and pool-destroyed when Freeze is removed.
	/// </summary>
	private GameObject iceBlock;
	/// <summary>
	/// Effect object spawned for a shocked boss and destroyed when the shock ends.
	/// </summary>
	private GameObject zappedSelection;
	/// <summary>
	/// Stage time recorded in AddUnitToStage. Update kills the unit once Lifetime has passed since
	/// this moment.
	/// </summary>
	private float createTime;
	[NonSerialized]
	private int hitPoints;
	/// <summary>
	/// Share of MaxHitPoints the unit starts with, rounded. For example, 0.5 with a 200 Health rule
	/// gives 100.
	/// </summary>
	public float StartingHealthPercent = 1f;
	private BuffSet buffs;
	private Grid reservedGrid = Grid.None;
	/// <summary>
	/// Time accumulators carried between frames by GenerateMojo and GenerateGold, so leftover time
	/// is not lost.
	/// </summary>
	private float mojoTime;
	private float goldTime;

	public UnitSettings Settings
	{
		get { return settings; }
		set { settings = value; }
	}

	public AI AI
	{
		get { return ai; }
		set { ai = value; }
	}

	public UnitRule UnitRule
	{
		get{return unitRule;}
		set{unitRule=value;}
	}

	#region Points
	public Transform HealthbarPoint
	{
		get
		{
			return Settings.HealthbarPoint;
		}
	}

	public Transform StatusbarPoint
	{
		get
		{
			return Settings.HealthbarPoint;
		}
	}

	public Transform ProjectilePoint
	{
		get
		{
			return Settings.ProjectilePoint;
		}
	}

	public Transform DamageNumberPoint
	{
		get
		{
			return Settings.DamageNumberPoint;
		}
	}

	public Transform OverheadIconPoint
	{
		get
		{
			return Settings.OverheadIconPoint;
		}
	}

	public Transform GroundPoint
	{
		get
		{
			return Settings.GroundPoint;
		}
	}

	public Transform ChestPoint
	{
		get
		{
			return Settings.ChestPoint;
		}
	}

	public Transform HeadPoint
	{
		get
		{
			return Settings.HeadPoint;
		}
	}


	public Transform BackPoint
	{
		get
		{
			return Settings.BackPoint;
		}
	}

	#endregion

	public bool Protected { get; set; }
	public Death Death { get; set; }

	public BuffSet Buffs { get { return buffs; } }

	public float CriticalChance
	{
		get{ return Rule.CriticalChance; }
	}

	public UnitLevelRule Rule
	{
		get;
		private set;
	}

	public bool Targetable
	{
		get { return !buffs.HasStatusEffect(StatusEffectMask.Untargetable); }
	}

	public float SpeedFactor
	{
		get
		{
			return 1f;
		}
		set
		{

		}
	}

	#region Side
	public virtual UnitSide Side
	{
		get{ return UnitSide.None; }
	}

	#endregion

	#region Buffs

	public bool Covered { get; private set; }

	public bool Dead
	{
		get
		{
			return dead;
		}
	}

	public bool Stunned
	{
		get{ return buffs.HasStatusEffect(StatusEffectMask.Stun); }
	}

	public bool Frozen
	{
		get { return buffs.HasStatusEffect(StatusEffectMask.Freeze); }
	}

	public bool LightningStroke
	{
		get{ return buffs.HasStatusEffect(StatusEffectMask.Shock); }
	}


	#endregion

	public bool Hidden
	{
		get;
		set;
	}

	/// <summary>
	/// True only when the unit's rule has a Tile entry whose ReserveGrid flag is set.
	/// </summary>
	public virtual bool ReservesGrid
	{
		get{ return UnitRule.Tile != null && UnitRule.Tile.ReserveGrid; }
	}

	/// <summary>
	/// Depth depends only on the grid row; the column is ignored.
	/// </summary>
	protected override float GetZ(int gridX, int gridY)
	{
		return ZSorter.GetBackLayerZ(gridY);
	}

	public override Facing DefaultFacing
	{
		get{ return Side == UnitSide.Vikings ? Facing.Left : Facing.Right; }
	}

	/// <summary>
	/// A rule with no immunity list is immune to nothing.
	/// </summary>
	public bool IsImmuneToBuff(string buffName)
	{
		return Rule.BuffImmunities != null && Rule.BuffImmunities.Contains(buffName);
	}

	public bool Locked
	{
		get
		{
			return lockCount > 0;
		}
	}

	public UnitSide EnemySide
	{
		get
		{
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

	/// <summary>
	/// With MaxHitPoints at zero, the float division gives NaN or infinity instead of throwing.
	/// </summary>
	public float HealthPercent
	{
		get
		{
			return HitPoints / (float)MaxHitPoints;
		}

		// Clamps to 0..1, then truncates. For example, 0.555 of 90 is 49.95, which becomes 49, and
		// the HitPoints setter can still raise it to the floor.
		set
		{
			HitPoints = (int)(Mathf.Clamp01(value) * MaxHitPoints);
		}
	}

	public int HitPoints
	{
		get
		{
			return hitPoints;
		}
		// Raises any value to MinimumHitPoints. For example, with a floor of 10, setting -5 stores
		// 10. The same floor applies to the zero written by Kill and to damage in DoHit, so a
		// positive floor keeps Hit from reaching its HitPoints <= 0 kill branch. The texture is
		// refreshed only when the stored value changes.
		private set
		{
			int hp = Mathf.Max(value, MinimumHitPoints);
			if (hitPoints != hp)
			{
				hitPoints = hp;
				UpdateTexture();
			}
		}
	}

	public int MinimumHitPoints
	{
		get{return minimumHitPoints;}
		set{minimumHitPoints = value;}
	}

	public override void Awake()
	{
		base.Awake();
		// The BuffSet must exist before Start subscribes to it and before any status property such
		// as Targetable or Stunned is read.
		buffs = new BuffSet(this);
		source = new UnitEffectSource(this);
		target = new UnitEffectTarget(this);
	}

	protected void Start()
	{
		buffs.BuffStatusesAdded += OnBuffStatusesAdded;
		buffs.BuffStatusesRemoved += OnBuffStatusesRemoved;
	}

	public void AddUnitToStage()
	{
		if (GameOverlay.HasInstance())
		{
			GameOverlay.Instance.AddUnit(this);
		}

		// Lets later rule reloads refresh Settings, Size, Rule and abilities. Rule is read just
		// below, so it must already be loaded.
		Rules.AddRulesChangedListener(OnRulesChanged);
		if (Settings.MaterialEffect != null)
		{
			Settings.MaterialEffect.ResetValues();
		}
		Settings.ResetSortOrder();
		createTime = PausableSingleton<Stage>.Instance.Time;
		
		// The floor comes from the rule's MinimumHealth share; it must come before HitPoints is set,
		// since the HitPoints setter clamps against this floor.
		MinimumHitPoints = Mathf.RoundToInt(MaxHitPoints * Rule.MinimumHealth);
		HitPoints = Mathf.RoundToInt(MaxHitPoints * StartingHealthPercent);

		// No categories are passed, so StageEnter triggers that require a category are skipped.
		ApplyTriggers (Source, Target, UnitEffectTriggerType.StageEnter, null);
	}

	public void RemoveUnitFromStage()
	{
		if (GameOverlay.HasInstance())
		{
			GameOverlay.Instance.RemoveUnit(this);
		}

		Rules.DeregisterRulesChangedListener(OnRulesChanged);
	}

	private void OnRulesChanged()
	{
		Settings.UnitRule = UnitRule;
		Size = new Vector2(UnitRule.Width, UnitRule.Height);
		Rule = UnitService.LevelRule(UnitRule.Name, Level);
		if (Rule != null)
		{
			if (Rule.Abilities != null && Rule.Abilities.Any())
			{
				this.AI.CreateAbilitiesFromRules(Rule);
			}
		}
		else
		{
			Rule = new UnitLevelRule()
			{
				Index = 1,
				Health = 100
			};
		}
	}

	/// <summary>
	/// Runs, in list order, every trigger of the given type whose category condition passes and
	/// that has effects. A trigger with a non-empty Category runs only if categories contains it,
	/// so a null list skips all such triggers. For example, a trigger with Category "Fire" runs for
	/// the categories ["Fire", "Melee"]. Effects go from effectSource to effectTarget.
	/// </summary>
	private void ApplyTriggers(IEffectSource effectSource, IEffectTarget effectTarget, UnitEffectTriggerType trigger, List<string> categories)
	{
		List<TriggerRule> triggers = Rule.Triggers;
		if (triggers == null)
		{
			return;
		}
		
		foreach (var triggerRule in triggers)
		{
			if (triggerRule.Type != trigger)
			{
				continue;
			}
			
			if (triggerRule.Conditions != null)
			{
				string category = triggerRule.Conditions.Category;
				if (!string.IsNullOrEmpty(category) && (categories == null || !categories.Contains(category)))
				{
					continue;
				}
			}
			
			List<ApplyEffectRule> effects = triggerRule.Effects;
			if (effects == null || effects.Count == 0)
			{
				continue;
			}
			
			PausableSingleton<GameEffects>.Instance.ApplyEffects(effectSource, effectTarget, effects);
		}
	}

	/// <summary>
	/// Feet and any unlisted point both resolve to the unit's own transform.
	/// </summary>
	public Transform GetAttachmentPoint(AttachmentPoint attachmentPoint)
	{
		switch (attachmentPoint)
		{
		case AttachmentPoint.Feet:
			return Transform;
		case AttachmentPoint.DamageText:
			return DamageNumberPoint;
		case AttachmentPoint.HealthBar:
			return HealthbarPoint;
		case AttachmentPoint.Projectile:
			return ProjectilePoint;
		case AttachmentPoint.OverheadIcon:
			return OverheadIconPoint;
		case AttachmentPoint.Ground:
			return GroundPoint;
		case AttachmentPoint.Chest:
			return ChestPoint;
		case AttachmentPoint.Head:
			return HeadPoint;
		case AttachmentPoint.Back:
			return BackPoint;
		default:
			return Transform;
		}
	}

	/// <summary>
	/// The mask may carry several flags. Each flag from AllStatusEffectTypes that is fully present
	/// gets its own OnStatusEffectApplied call; for example, Stun|Freeze gives two calls. Freeze
	/// and Invisible then also pause child scripts and hide renderers.
	/// </summary>
	private void OnBuffStatusesAdded(StatusEffectMask statusEffectMask)
	{
		foreach (var state in BuffSet.AllStatusEffectTypes)
		{
			if ((statusEffectMask & state) != state)
			{
				continue;
			}

			OnStatusEffectApplied(state);
		}

		
		if ((statusEffectMask & StatusEffectMask.Freeze) > 0)
		{
			FreezeScripts();
		}
		
		if ((statusEffectMask & StatusEffectMask.Invisible) > 0)
		{
			RenderUtils.ToggleRenderers(this.gameObject, false);
		}
	}

	/// <summary>
	/// Mirrors OnBuffStatusesAdded: per-flag removal handling first, then resuming scripts and
	/// showing renderers for Freeze and Invisible.
	/// </summary>
	private void OnBuffStatusesRemoved(StatusEffectMask statusEffectMask)
	{
		foreach (var state in BuffSet.AllStatusEffectTypes)
		{
			if ((statusEffectMask & state) != state)
			{
				continue;
			}
			OnStatusEffectRemoved(state);
		}

		if ((statusEffectMask & StatusEffectMask.Freeze) > 0)
		{
			UnFreezeScripts();
		}

		if ((statusEffectMask & StatusEffectMask.Invisible) > 0)
		{
			RenderUtils.ToggleRenderers(this.gameObject, true);
		}
	}

	/// <summary>
	/// Both leech values read as zero when no level rule is loaded, which turns LeechHealth into a
	/// no-op.
	/// </summary>
	public float HealthLeechFactor
	{
		get { return Rule != null ? Rule.HealthLeechFactor : 0f; }
	}

	public int HealthLeech
	{
		get { return Rule != null ? Rule.HealthLeech : 0; }
	}

	public int RegenerationHealthPerSecond {
		get { return Rule.RegenerationHealthPerSecond; }
	}

	public float RegenerationDelay {
		get { return Rule.RegenerationDelay; }
	}

	public int MaxHitPoints
	{
		get
		{
			return Rule != null ? Rule.Health : 0;
		}
	}

	public float BaseSpeed
	{
		get
		{
			return Rule != null ? Rule.Speed : 0f;
		}
	}

	public float AttackSpeedBonus
	{
		get
		{
			// Sums the rule's base bonus and buff bonuses; for example, 0.1 + 0.2 gives 0.3.
			return Rule != null ? Rule.AttackSpeedBonus + Buffs.GetBonus(BuffEffectType.AttackSpeedBonus) : 0f;
		}
	}

	public float MoveSpeedBonus
	{
		get
		{
			return Rule != null ? Rule.MoveSpeedBonus + Buffs.GetBonus(BuffEffectType.MoveSpeedBonus) : 0f;
		}
	}

	public bool CanAttack
	{
		get
		{
			return buffs.CanAttack;
		}
	}

	public bool CanMove
	{
		get
		{
			return buffs.CanMove;
		}
	}

	public float DamageBonus
	{
		get
		{
			return Rule != null ? Rule.DamageBonus : 0f;
		}
	}

	public string UnitPrefab
	{
		get
		{
			return UnitRule.Prefab;
		}
	}

	protected virtual void DoHit(HitArgs hitArgs)
	{
		// Hit time, hit feedback and OnHit effects happen before any reduction, so they fire even
		// when a shield absorbs everything.
		LastHitTime = PausableSingleton<Stage>.Instance.Time;
		Settings.OnHit(hitArgs);

		if (hitArgs.OnHit != null)
		{
			ApplyOnAttackRule(hitArgs.OnHit, hitArgs.Source);
		}

		int hit = hitArgs.Damage;
		// A cursed unit adds the flat bonus first and then multiplies. For example, 10 damage with
		// +4 and ×1.5 gives RoundToInt(14 × 1.5) = 21.
		if (buffs.HasStatusEffect(StatusEffectMask.Curse))
		{
			int damageBonus;
			float damageBonusFactor;
			buffs.GetVulnerableModifiers(out damageBonus, out damageBonusFactor);
			hit += damageBonus;
			hit = Mathf.RoundToInt(hit * damageBonusFactor);
		}

		if (buffs.HasStatusEffect(StatusEffectMask.Shield))
		{
			// HitShield returns the damage that passes through. For example, with 21 incoming and
			// 6 returned, 15 shows as absorbed and 6 goes on.
			int blockedDamage = buffs.HitShield(hit);
			int absorbedDamage = hit - blockedDamage;
			GameOverlay.Instance.CreateShieldDamageNumber(this, absorbedDamage);
			hit = blockedDamage;
		}

		// Fully absorbed or zero damage stops here: no OnDamage effects, leech, stun or damage
		// number.
		if (hit == 0)
		{
			return;
		}
		
		if (hitArgs.OnDamage != null)
		{
			ApplyOnAttackRule(hitArgs.OnDamage, hitArgs.Source);
		}

		HitPoints -= hit;

		// Leech uses the damage after curse and shield, not the change that survived the hit-point
		// floor.
		LeechHealth(hitArgs, hit);

		// Stun is applied only when the hit's status equals exactly the Stun mask, lasting
		// StatusEffectTickCount.
		if (hitArgs.StatusEffect == StatusEffectMask.Stun)
		{
			OnStun(hitArgs.StatusEffectTickCount);
		}

		GameOverlay.Instance.CreateDamageNumber(hitArgs.Source, this, hit);
		UpdateTexture();
	}

	void ApplyOnAttackRule(OnAttackRule onAttackRule, IEffectSource attackSource)
	{
		// Listed buffs are expired before the rule's effects land, so those effects can reapply a
		// buff just removed.
		buffs.ExpireBuffs(onAttackRule.RemovesBuffs);
		if (onAttackRule.Effects != null)
		{
			PausableSingleton<GameEffects>.Instance.ApplyEffects(attackSource, Target, onAttackRule.Effects);
		}
	}

	/// <summary>
	/// Heals the attacker by ceil(damage × factor) plus the flat leech. For example, factor 0.25,
	/// flat 2 and 10 damage give 3 + 2 = 5. The Unity truthiness test treats a destroyed attacker
	/// as absent.
	/// </summary>
	static void LeechHealth(HitArgs hitArgs, int actualDamage)
	{
		Unit attacker = hitArgs.Attacker;
		if (!attacker)
		{
			return;
		}
		if (attacker.HealthLeech <= 0 && attacker.HealthLeechFactor <= 0f)
		{
			return;
		}
		int heal = Mathf.CeilToInt(actualDamage * attacker.HealthLeechFactor) + attacker.HealthLeech;
		if (heal <= 0)
		{
			return;
		}
		attacker.Heal(heal);
	}

	private void DropDamagedPart(GameObject part)
	{
		if (part)
		{
			part.SendMessage("OnDropPart", this);
		}
	}

	/// <summary>
	/// Spawns a pooled burn effect where the item is and clears item right away, so later drops see
	/// no item. The old object is destroyed after one second.
	/// </summary>
	private IEnumerator BurnOutItem()
	{
		Vector3 position = item.transform.position;

		GameObject burnPrefab = Constants.Instance.BurnOutItemEffectPrefab;
		AutoPoolParticleSystem burn = PoolService.Get<AutoPoolParticleSystem>(burnPrefab, AssetHelper.GetGroup("Items"), position, Quaternion.identity, Vector3.one);
		burn.Prefab = burnPrefab;

		TransformHelper.SetZ(burn.transform, ZSorter.GetFrontLayerZ(Grid.y));
		
		GameObject prevItem = item;
		prevItem.SendMessage("OnBurnOut");
		this.item = null;

		yield return WaitForSeconds(1f);
		PoolService.Destroy(prevItem);
	}
	
	public void DropItem()
	{
		// The unit message uses DontRequireReceiver so units without a handler do not log errors.
		// The item reference is cleared even when there was no item.
		if (item)
		{
			item.SendMessage("OnDropItem", this);
			SendMessage("OnUnitDroppedItem", SendMessageOptions.DontRequireReceiver);
		}
		item = null;
	}

	public void DetachItem()
	{
		// Keeps the item aside instead of dropping it; OnDie later unparents it and sends
		// OnDropItem.
		detachedItem = item;
		item = null;
	}

	public void Kill(Death death, UnitRule attacker = null, AbilityDesc attack = null, bool pvpKill = false, bool suicide = false)
	{
		// Marking dead first makes OnStatusEffectApplied ignore statuses added from here on.
		dead = true;
		HitPoints = 0;
		this.DropItem();
		buffs.ExpireAllBuffs();

		ApplyTriggers (Source, Target, UnitEffectTriggerType.OnDeath, null);

		// A GoldSteal death already set is kept. Otherwise bosses take the given death and every
		// other class gets Default.
		if(Death != Death.GoldSteal)
		{
			Death = Class == UnitClass.Boss ? death : Death.Default;
		}

		DeathArgs args = new DeathArgs()
		{
			Death = Death,
			Grid = Grid,
			Unit = this,
			Suicide = suicide
		};

		OnDie(args);
		Settings.Die(args);
		AI.OnDie(args);

		// pvpKill is passed negated to the stage's RemoveUnit.
		PausableSingleton<Stage>.Instance.RemoveUnit (this, !pvpKill);

		// Mojo is awarded only for units whose level rule has an Enemy section.
		if (Rule.Enemy != null)
		{
			PausableSingleton<Stage>.Instance.AddMojo(Rule.Enemy.MojoReward, this);
		}

	}

	public UnitClass Class
	{
		// A unit without a UnitRule counts as a Boss.
		get { return UnitRule != null ? UnitRule.Class : UnitClass.Boss; }
	}

	public void Hit(HitArgs args)
	{
		// Damage-immune or knocked-back units ignore the hit entirely, with no feedback or
		// effects.
		if (buffs.IsDamageImmune)
		{
			return;
		}
		if (KnockedBack)
		{
			return;
		}

		Ability ability = args.Ability;
		// A one-shot hit on a boss skips DoHit and the ability effects: it plays hit feedback and
		// kills.
		if (args.OneShot && Class == UnitClass.Boss)
		{
			Settings.OnHit(args);
			Kill(args.Death, args.Attacker != null ? args.Attacker.UnitRule : null);
		}
		else
		{
			DoHit(args);
			// Ability effects are applied even when DoHit returned early on zero damage.
			if (ability != null)
			{
				AbilityRule abilityRule = ability.Rule;
				if (abilityRule.Effects != null)
				{
					ability.ApplyAbilityEffects(this.Target);
				}
			}

			if (HitPoints <= 0)
			{
				Kill(args.Death, args.Attacker != null ? args.Attacker.UnitRule : null);
			}
			else
			{
				// The order of these calls are important, Chance must be rolled in "oldest" to "newest" order. so reflect must be before hurt
				if(args.TriggerMeleeReflect)
					ReflectMeleeDamage(args);
				
				// Injured triggers hit the attacker's effect target, or NoEffectTarget when there
				// is no attacker, filtered by the attack rule's categories.
				if(args.TriggerInjured)
					ApplyTriggers(Source, args.Attacker != null ? args.Attacker.Target : NoEffectTarget.Default, UnitEffectTriggerType.OnInjured, args.AttackRule.Categories);
			}
		}
	}

	void ReflectMeleeDamage(HitArgs args)
	{
		// Returns damage only for melee hits. The reflected hit is typed Reflected, so the
		// attacker's own reflection, which needs Melee, does not bounce it back.
		if(Rule.ReflectMeleeDamage > 0 && args.Attacker != null && args.AttackType == AttackType.Melee)
			args.Attacker.Hit(new HitArgs()
			{
				Attacker = this,
				AttackType = AttackType.Reflected,
				Damage = Rule.ReflectMeleeDamage
			});
	}

	public void HealPercent(float percent)
	{
		// Truncates; for example, 0.15 of 90 heals 13.
		Heal((int)(percent * MaxHitPoints));
	}

	public void Heal(int amount)
	{
		// Amounts of zero or less are ignored. The heal number shows only the gain after capping:
		// at 95 of 100, healing 10 shows 5.
		if (amount > 0)
		{
			int oldHitPoints = HitPoints;
			HitPoints = Math.Min(MaxHitPoints, HitPoints + amount);
			GameOverlay.Instance.CreateHealNumber(this, HitPoints - oldHitPoints);
		}
	}

	private void UpdateTexture()
	{
		float percent = HealthPercent;
		UnitTexture bestTexture = null;
		// Picks the last texture in list order whose Health threshold is at or above the current
		// share, or null if none. For example, with thresholds [0.66, 0.33] and 0.3 health both
		// qualify and 0.33 wins; at 0.5, 0.66 is chosen.
		for (int i = 0; i < UnitRule.Textures.Count; i++)
		{
			UnitTexture unitTexture = UnitRule.Textures[i];
			if (percent <= unitTexture.Health)
			{
				bestTexture = unitTexture;
			}
		}
		Settings.SetUnitTexture(bestTexture);
	}

	protected override void Update()
	{
		if (!PausableSingleton<Stage>.HasInstance())
		{
			return;
		}

		if (UnitRule == null)
		{
			return;
		}

		base.Update();

		// A Lifetime at or below epsilon means the unit never expires on its own.
		if (Lifetime > Mathf.Epsilon)
		{
			if (PausableSingleton<Stage>.Instance.Time > createTime + Lifetime)
			{
				Kill(Death.Default, UnitRule, suicide: true);
			}
		}

		if (PausableSingleton<Stage>.Instance.Time > LastCoverTime + coverPeriod)
		{
			Covered = false;
		}

		if (Rule.Player != null && Rule.Player.MojoPerSecond > 0)
			GenerateMojo ();
		if (Rule.Player != null && Rule.Player.GoldPerSecond > 0)
			GenerateGold ();
	}

	public float Lifetime
	{
		get{return Rule != null ? Rule.Lifetime : 0;}
	}

	void GenerateMojo ()
	{
		mojoTime += Time.deltaTime;
		const int readjust = 25;
		// Grants 25 at a time every 25 / MojoPerSecond seconds of frame time. For example, 5 per
		// second adds 25 every 5 seconds. At most one grant happens per frame, and the remainder
		// is kept.
		float addTime = readjust/ Rule.Player.MojoPerSecond;
		if (mojoTime < addTime)
			return;
		PausableSingleton<Stage>.Instance.Mojo.UpdateValueAndApparent (readjust+PausableSingleton<Stage>.Instance.Mojo.Value, false);
		mojoTime -= addTime;
	}

	void GenerateGold ()
	{
		goldTime += Time.deltaTime;
		const int readjust = 25;
		// Same stepping as GenerateMojo, but credits the GameProgress gold counter.
		float addTime = readjust/ Rule.Player.GoldPerSecond;
		if (goldTime < addTime)
			return;
		Singleton<GameProgress>.Instance.Gold.UpdateValueAndApparent (readjust+Singleton<GameProgress>.Instance.Gold.Value, false);
		goldTime -= addTime;
	}

	protected override void PausableUpdate()
	{
		// The AI stands still while frozen, but buffs keep ticking, so the freeze can run out.
		if (AI && SpeedFactor > 0 && !Frozen)
		{
			AI.PausableUpdate();
		}
		Buffs.Update(Time.deltaTime);
	}


	public void Lock()
	{
		lockCount++;
	}

	public void UnLock()
	{
		// Clamped so an UnLock without a matching Lock leaves the count at zero.
		lockCount = Mathf.Clamp(lockCount - 1, 0, int.MaxValue);
	}

	public void Hide()
	{
		// Only renderers enabled right now are recorded, so a second Hide records nothing new and
		// Show restores the original set.
		foreach (Renderer colliderRenderer in GetComponentsInChildren<Renderer>())
		{
			if (colliderRenderer.enabled)
			{
				colliderRenderer.enabled = false;
				renders.Add(colliderRenderer);
			}
		}
	}

	public void Show()
	{
		for (int i = 0; i < renders.Count; i++)
		{
			Renderer colliderRenderer = renders[i];
			// Renderers destroyed since Hide fail the Unity null test and are skipped.
			if (colliderRenderer != null)
			{
				colliderRenderer.enabled = true;
			}
		}
		renders.Clear();
	}

	public void Cover(float period)
	{
		// Each call restarts the cover window from the current stage time.
		Covered = true;
		LastCoverTime = PausableSingleton<Stage>.Instance.Time;
		coverPeriod = period;
	}

	void FreezeScripts()
	{
		PausableCoroutineBehaviour[] behaviours = GetComponentsInChildren<PausableCoroutineBehaviour>();
		for (int i = 0, length = behaviours.Length; i < length; i++)
		{
			PausableCoroutineBehaviour behaviour = behaviours[i];
			// Any Unit component, this one or a child unit, is skipped, so units keep running
			// while their other child behaviours pause.
			if (behaviour is Unit)
			{
				continue;
			}

			behaviour.Pause();
		}
	}

	void UnFreezeScripts()
	{
		PausableCoroutineBehaviour[] behaviours = GetComponentsInChildren<PausableCoroutineBehaviour>();
		for (int i = 0, length = behaviours.Length; i < length; i++)
		{
			PausableCoroutineBehaviour behaviour = behaviours[i];
			if (behaviour is Unit)
			{
				continue;
			}

			behaviour.Resume();
		}
	}

	private void OnStatusEffectApplied(StatusEffectMask statusEffect)
	{
		// A dead unit gets no new status visuals; removal handling has no such check.
		if (Dead)
		{
			return;
		}
		switch (statusEffect)
		{
			case StatusEffectMask.Shock:
				if (Class == UnitClass.Boss)
				{
					PauseScripts ();
					zappedSelection = (GameObject) PoolService.Instantiate(Constants.Instance.ZappedSkeletonPrefab);
					if (zappedSelection)
					{
						zappedSelection.transform.position = Transform.position;
						TransformHelper.SetZ(zappedSelection.transform, ZSorter.GetFrontLayerZ(Grid.y));
					}

					Hide();
				}
				break;

			case StatusEffectMask.Freeze:
				{
					iceBlock = (GameObject) PoolService.Instantiate(Constants.Instance.IceBlockPrefab);
					if (iceBlock)
					{
						iceBlock.transform.position = Transform.position;
						iceBlock.transform.parent = Transform;
						
						// Parented to the unit and pulled forward by half the unit thickness so it
						// draws in front of the body.
						TransformHelper.SetZ(iceBlock.transform, iceBlock.transform.position.z - Constants.Instance.UnitThickness * 0.5f);
					}
					break;
				}

			case StatusEffectMask.Stun:
				if (AI)
				{
					// Stun cancels any ability in progress and flags the animation as stunned.
					AI.InterruptAbility();
				}
				
				if (Settings && Settings.PausableAnimation)
				{
					Settings.PausableAnimation.Stunned = true;
				}
				break;
		}
	}

	public float SpawnTime { get; set; }

	public int Level { get; set; }

	public Grid ReservedGrid
	{
		get { return reservedGrid; }
		set { reservedGrid = value; }
	}

	public Unit AttachedUnit { get; private set; }

	private void OnStatusEffectRemoved(StatusEffectMask statusEffect)
	{
		switch (statusEffect)
		{
			case StatusEffectMask.Shock:
				if (Class == UnitClass.Boss)
				{
					ResumeScripts();
					PoolService.Destroy(zappedSelection);
					Show();
				}
				break;

			case StatusEffectMask.Freeze:
				PoolService.Destroy(iceBlock);
				PoolService.Instantiate(Constants.Instance.IcingEndEffect,
					new Vector3(Position.x, Position.y, ZSorter.GetFrontLayerZ(Grid.y)), Quaternion.identity);
				break;

			case StatusEffectMask.Stun:
				if (Settings && Settings.PausableAnimation)
				{
					Settings.PausableAnimation.Stunned = false;
				}
				break;
		}
	}

	public void OnStun()
	{
		// A float.MaxValue duration keeps the stun until OnUnStun expires it.
		OnStun(float.MaxValue);
	}

	public void OnStun(float duration)
	{
		buffs.ApplyBuff("Stun", duration);
	}

	public void OnUnStun()
	{
		buffs.ExpireBuff("Stun");
	}

	public void OnBuff(float duration)
	{
		buffs.ApplyBuff("Haste", duration);
	}

	protected virtual void OnDie(DeathArgs args)
	{
		// Restores paused scripts and hidden renderers if the freeze or invisible status is still
		// set.
		if (buffs.HasStatusEffect(StatusEffectMask.Freeze))
		{
			UnFreezeScripts();
		}
		
		if (buffs.HasStatusEffect(StatusEffectMask.Invisible))
		{
			RenderUtils.ToggleRenderers(this.gameObject, true);
		}

		if (detachedItem)
		{
			detachedItem.transform.parent = null;
			detachedItem.SendMessage("OnDropItem", this);
		}

		// An attached unit still alive dies with its carrier.
		if (AttachedUnit && !AttachedUnit.dead)
		{
			AttachedUnit.Kill(Death.Default);
		}

		UpdateTexture();
		Show();

		GameOverlay.Instance.RemoveUnit(this);
		PoolService.Destroy(this);
	}

	public void OnSpawn(float idleTime, bool noSound = false)
	{
		Settings.SetIdleTime(idleTime);
		if (!noSound)
		{
			Settings.PlaySpawnSound ();
		}

		Settings.PlaySpawnAnimation();
	}

	public void CreateAttachedUnit()
	{
		AttachedUnitRule attachedUnitRule = UnitRule.AttachedUnit;
		string name = attachedUnitRule.Unit;
		UnitRule unitRule = UnitService.GetRule(name);
		
		// The child is always a Viking with a VikingAI, built from the rule named in
		// UnitRule.AttachedUnit, with this unit's facing and level.
		AttachedUnit = PausableSingleton<Stage>.Instance.CreateUnit<VikingAI, Viking>(unitRule, Vector2.zero, Facing, Level);
		// Parenting without keeping world position and then resetting the local transform puts the
		// child exactly on the attachment point.
		AttachedUnit.transform.SetParent(GetAttachmentPoint(attachedUnitRule.AttachmentPoint), false);
		AttachedUnit.transform.localPosition = Vector3.zero;
		AttachedUnit.transform.localRotation = Quaternion.identity;
		AttachedUnit.transform.localScale = Vector3.one;
	}

	public void DetachUnit(int targetLane)
	{
		Transform attachedUnitTransform = AttachedUnit.transform;
		// World position is kept on unparenting, then only y is snapped to the world row of the
		// target lane at column 0.
		attachedUnitTransform.SetParent(null, true);
		AttachedUnit.Position = new Vector2(AttachedUnit.Position.x, PausableSingleton<Stage>.Instance.Field.ToWorld(new Grid(0, targetLane)).y);
		attachedUnitTransform.rotation = Quaternion.identity;
		// Once cleared, OnDie no longer kills the former attached unit.
		AttachedUnit = null;
	}
}
