/*
 * Turns lists of effect rules into game actions: chance rolls, target searches, visuals and sound,
 * damage, heals, buffs, spawned projectiles and vikings, knockbacks, and changes to the source
 * unit's AI or death mode. Control runs from ApplyEffects, which skips null or disabled rules, to
 * ApplyEffect, which checks nulls, rolls chance and resolves the rule's targeting, and then to
 * DoApplyEffect, which dispatches each sub-rule list in a fixed order. Sub-rules with a positive
 * Delay are handed to DelayedEffects instead of running. ApplyDelayedEffect runs a single sub-rule
 * of any kind directly. The class keeps no fields of its own and works through other singletons
 * such as Stage, DurationEffects and DelayedEffects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Brimedor;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameEffects : PausableSingleton<GameEffects>
{
    /// <summary>
    /// An explicit top-level targeting rule is resolved once, and every rule in the list then
    /// starts from that shared target. Each rule can still re-target through its own Targeting
    /// inside ApplyEffect. When targeting is null, originalTarget is used unchanged.
    /// </summary>
    public void ApplyEffects(IEffectSource source, IEffectTarget originalTarget, TargetingRule targeting, IList<ApplyEffectRule> effectRules)
    {
        // A null or empty list returns before any target search is made.
        if (effectRules == null || !effectRules.Any())
        {
            return;
        }

        IEffectTarget target = targeting != null ? Targeting.FindTarget(source, originalTarget, targeting, null) : originalTarget;

        ApplyEffects(source, target, effectRules);
    }

    /// <summary>
    /// Rules are applied in list order. A null entry is logged with its index and a disabled entry
    /// is skipped silently, so one bad entry does not stop the rest of the list.
    /// </summary>
    public void ApplyEffects(IEffectSource source, IEffectTarget target, IList<ApplyEffectRule> effectRules)
    {
        if (effectRules == null || !effectRules.Any())
        {
            return;
        }

        for (int i = 0; i < effectRules.Count; i++)
        {
            ApplyEffectRule rule = effectRules[i];
            if (rule == null)
            {
                Log.ErrorNullRef("GameEffect", "effectRule[" + i + "]");
                continue;
            }

            if (!rule.Enabled)
            {
                continue;
            }
            ApplyEffect(source, target, rule);
        }
    }

    /// <summary>
    /// Null source, target or rule is logged and ignored. The chance roll comes before targeting,
    /// so a failed roll costs no target search. The reapplied flag is passed through to
    /// DoApplyEffect unchanged.
    /// </summary>
    public void ApplyEffect(IEffectSource source, IEffectTarget target, ApplyEffectRule effectRule, bool reapplied = false)
    {
        if (source == null)
        {
            Log.ErrorNullRef("GameEffect", "source");
            return;
        }

        if (target == null)
        {
            Log.ErrorNullRef("GameEffect", "target");
            return;
        }

        if (effectRule == null)
        {
            Log.ErrorNullRef("GameEffect", "effectRule");
            return;
        }

        if (!Roll(effectRule))
        {
            return;
        }

        IEffectTarget activeTarget = ApplyTargeting(source, target, effectRule, null);
        DoApplyEffect(source, activeTarget, effectRule, reapplied);
    }

    /// <summary>
    /// Static helper used by every rule kind. A null Targeting keeps the original target.
    /// previousTargetUnits is forwarded only when SkipPreviousTargets is set, so FindTarget can
    /// exclude units hit earlier in the same attack list. Only ApplyAttacks ever supplies a
    /// non-null set.
    /// </summary>
    private static IEffectTarget ApplyTargeting(IEffectSource source, IEffectTarget originalTarget, ITargetingRule targetingRule, IEnumerable<Unit> previousTargetUnits)
    {
        TargetingRule targeting = targetingRule.Targeting;
        if (targeting == null)
        {
            return originalTarget;
        }

        return targetingRule.Targeting.SkipPreviousTargets ? Targeting.FindTarget(source, originalTarget, targeting, previousTargetUnits) : 
                                                             Targeting.FindTarget(source, originalTarget, targeting, null);
    }

    private void DoApplyEffect(IEffectSource source, IEffectTarget target, ApplyEffectRule effectRule, bool reapplied)
    {
        // A rule with a Duration is handed to DurationEffects, which applies the later ticks; the
        // first tick is applied now unless there is an initial delay. That system calls back with
        // reapplied set to true, which skips this branch and avoids re-registering forever.
        if (!reapplied && effectRule.Duration != null)
        {
            DurationEffects.Instance.Add(new DurationEffect(source, target, effectRule));
            if (effectRule.Duration.InitialDelay > 0)
            {
                return;
            }
        }

        // Lists are handled in a fixed order: Fx, attacks, heals, buffs, spawns, knockbacks, then
        // AI and death. A null list is skipped. AI and Death act on the source's unit, not on the
        // target.
        if (effectRule.Fx != null)
        {
            PlayFx(source, target, effectRule.Fx);
        }

        if (effectRule.Attacks != null)
        {
            ApplyAttacks(source, target, effectRule);
        }

        if (effectRule.Heals != null)
        {
            ApplyHeals(source, target, effectRule);
        }

        if (effectRule.Buffs != null)
        {
            ApplyBuffs(source, target, effectRule);
        }

        if (effectRule.Spawns != null)
        {
            ApplySpawns(source, target, effectRule);
        }

        if (effectRule.Knockbacks != null)
        {
            ApplyKnockbacks(source, target, effectRule);
        }

        if (!String.IsNullOrEmpty(effectRule.AI))
        {
            SetAI(source, effectRule.AI);
        }

        // Death.None means the source unit's death mode is left as it is.
        if (effectRule.Death != Death.None)
        {
            SetUnitDeath(source, effectRule.Death);
        }
    }

    /// <summary>
    /// Warns and returns when the source has no unit. The assignment happens only when the value
    /// actually changes.
    /// </summary>
    private void SetUnitDeath(IEffectSource source, Death death)
    {
        Unit unit = source.Unit;
        if (unit == null)
        {
            Log.WarnNullRef("GameEffect", "source.Unit", this);
            return;
        }

        if (unit.Death == death)
        {
            return;
        }
        unit.Death = death;
    }

    /// <summary>
    /// Same pattern as SetUnitDeath: the AI name is written only when it differs from the active
    /// one.
    /// </summary>
    private void SetAI(IEffectSource source, string aiName)
    {
        Unit unit = source.Unit;
        if (unit == null)
        {
            Log.WarnNullRef("GameEffect", "source.Unit", this);
            return;
        }

        if (unit.AI.ActiveAIName == aiName)
        {
            return;
        }
        unit.AI.ActiveAIName = aiName;
    }

    /// <summary>
    /// Rules keep their list order. Delayed entries are queued, and the rest play immediately.
    /// </summary>
    private void PlayFx(IEffectSource source, IEffectTarget target, IList<FxRule> fxRuleList)
    {
        for (int i = 0; i < fxRuleList.Count; i++)
        {
            FxRule fxRule = fxRuleList[i];
            if (fxRule.Delay > 0.0f) 
            {
                DelayedEffects.Instance.Add(source, target, fxRule);
                continue;
            }
            PlayFx(source, target, fxRule);
        }
    }

    /// <summary>
    /// Public, so a delayed FxRule can be played through ApplyDelayedEffect. Camera shake runs only
    /// for a positive amount. Sound.Play is always called with fx.Sound. Per-unit impact sounds are
    /// added only when SoundTag is set.
    /// </summary>
    public void PlayFx(IEffectSource source, IEffectTarget target, FxRule fx)
    {
        CreateVisual(source, target, fx);

        if (fx.CameraShake > 0.0f)
        {
            CameraEffect.Instance.Shake(fx.CameraShake);
        }

        if (fx.Vibration)
        {
            VibrationService.Instance.Vibrate();
        }

        Sound.Instance.Play(fx.Sound);

        if (!string.IsNullOrEmpty(fx.SoundTag))
        {
            ImpactAudioService.PlaySound(fx.SoundTag, target.Units);
        }
    }

    /// <summary>
    /// Returns null when there is no visual name or the prefab is not found. The visual is either
    /// attached to an attachment point on the source or target unit, with VisualX and VisualY as a
    /// local offset, or placed freely in the world. A prefab without a VisualEffect component
    /// counts as pooled. Pooled set to false matters only in the free placement, which then calls
    /// Instantiate instead of the pool.
    /// </summary>
    public GameObject CreateVisual(IEffectSource source, IEffectTarget target, FxRule fx)
    {
        if (String.IsNullOrEmpty(fx.Visual))
        {
            return null;
        }
        
        GameObject prefab = EffectRegistry.FindByName(fx.Visual);
        if (prefab == null)
        {
            return null;
        }

        bool pooled = true;
        VisualEffect visualEffect = prefab.GetComponent<VisualEffect>();
        if (visualEffect != null)
        {
            pooled = visualEffect.Pooled;
        }

        GameObject visualFx = null;

        // Attaching needs CenterAt and a unit on the matching side. Otherwise control falls
        // through to free placement, even when an attachment point was requested.
        if (fx.CenterAt == RelativeTargetingType.SourceCaster && fx.AttachmentPoint != AttachmentPoint.None && source.Unit != null)
        {
            Transform attachmentPoint = FindAttachmentPoint(fx, source.Unit);
            visualFx = PoolService.GetVisualEffect(prefab, attachmentPoint, new Vector3(fx.VisualX, fx.VisualY)).GameObject;
        }
        else if (fx.CenterAt == RelativeTargetingType.Target && fx.AttachmentPoint != AttachmentPoint.None && target.Unit != null)
        {
            Transform attachmentPoint = FindAttachmentPoint(fx, target.Unit);
            visualFx = PoolService.GetVisualEffect(prefab, attachmentPoint, new Vector3(fx.VisualX, fx.VisualY)).GameObject;
        }

        else
        {
            Vector2 position = new Vector2(fx.VisualX, fx.VisualY);

            // Example: CenterAt Target, target at (3,1) and offset (0.5,2) gives (3.5,3). When
            // target is null, the offset alone becomes the world position.
            if (fx.CenterAt == RelativeTargetingType.SourceCaster)
            {
                position += source.Position;
            }
            else if (target != null)
            {
                position += target.Position;
            }

            if (pooled)
            {
                visualFx = PoolService.GetVisualEffect(prefab).GameObject;
            }
            else
            {
                visualFx = Object.Instantiate(prefab);
            }

            visualFx.transform.position = position;
        }

        // Z is set after every branch, so the visual is drawn in front whichever way it was
        // placed.
        TransformHelper.SetZ(visualFx.transform, ZSorter.GetFrontZ());

        return visualFx;
    }

    /// <summary>
    /// When the unit has no transform for the requested point, the unit's own Transform is used as
    /// the parent instead.
    /// </summary>
    private static Transform FindAttachmentPoint(FxRule fx, Unit unit)
    {
        Transform attachmentPoint = unit.GetAttachmentPoint(fx.AttachmentPoint);
        if (attachmentPoint != null)
        {
            return attachmentPoint;
        }
            
        attachmentPoint = unit.Transform;
        return attachmentPoint;
    }

    /// <summary>
    /// Delayed spawns are queued in the same way as delayed Fx.
    /// </summary>
    private void ApplySpawns(IEffectSource source, IEffectTarget target, ApplyEffectRule effectRule)
    {
        foreach (ApplySpawnRule spawn in effectRule.Spawns)
        {
            if (spawn.Delay > 0.0f)
            {
                DelayedEffects.Instance.Add(source, target, spawn);
                continue;
            }
            ApplySpawn(source, target, spawn);
        }
    }

    /// <summary>
    /// A single spawn rule can produce both a projectile and a viking. The viking is placed around
    /// target.Position.
    /// </summary>
    private void ApplySpawn(IEffectSource source, IEffectTarget target, ApplySpawnRule spawn)
    {
        if (spawn.Projectile != null)
        {
            Vector2 spawnPosition = FindProjectileSpawnPosition(source, spawn);
            SpawnProjectile(source, target, spawn, spawnPosition);
        }

        if (spawn.Viking != null)
        {
            SpawnViking(source, spawn, target.Position);
        }
    }

    /// <summary>
    /// A missing unit rule is logged and skipped. Each axis gets a random offset between its Min
    /// and Max. For example, base (2,1) with an X range of -1..1 and a Y range of 0..0 gives x
    /// between 1 and 3 and y of 1, before ClampY. The index is the source unit's Rule.Index minus
    /// 1, or 0 when there is no unit.
    /// </summary>
    private void SpawnViking(IEffectSource source, ApplySpawnRule spawn, Vector2 sourcePosition)
    {
        SpawnVikingRule vikingRule = spawn.Viking;
        string vikingName = vikingRule.Name;
        UnitRule unitRule = Rules.Units.TryGetValue(vikingName);
        if (unitRule == null)
        {
            Log.ErrorNullRef("GameEffect", vikingName, this);
            return;
        }

        Vector2 position = new Vector2(sourcePosition.x + UnityEngine.Random.Range(vikingRule.MinXOffset, vikingRule.MaxXOffset),
                                       sourcePosition.y + UnityEngine.Random.Range(vikingRule.MinYOffset, vikingRule.MaxYOffset));

        position = Stage.Instance.ClampY(position);

        int index = source.Unit != null ? source.Unit.Rule.Index - 1 : 0;
        Stage.Instance.AddViking(unitRule, position, index);
    }

    /// <summary>
    /// A Lane projectile fires up to three copies with row shifts 1, 0 and -1. Shift 1 needs the
    /// source row to be at least Field.Min.y+1, and shift -1 needs it to be at most Field.Max.y-1.
    /// With rows 0..4, row 0 fires shifts 0 and -1, row 4 fires 1 and 0, and row 2 fires all three.
    /// </summary>
    private void SpawnProjectile(IEffectSource source, IEffectTarget target, ApplySpawnRule spawn, Vector2 spawnPosition)
    {
        string projectileName = spawn.Projectile.Name;
        ProjectileDesc projectileDesc = ProjectileRegistry.FindByName(projectileName);
        if (projectileDesc == null)
        {
            Log.ErrorNullRef("GameEffect", projectileName, this);
            return;
        }

        if (spawn.Projectile.Type == ProjectileType.Lane)
        {
            if (source.Grid.y >= Stage.Instance.Field.Min.y + 1)
            {
                SpawnProjectile(source, target, spawn, spawnPosition, projectileDesc, 1);
            }

            SpawnProjectile(source, target, spawn, spawnPosition, projectileDesc, 0);

            if (source.Grid.y <= Stage.Instance.Field.Max.y - 1)
            {
                SpawnProjectile(source, target, spawn, spawnPosition, projectileDesc, -1);
            }
        }
        else
        {
            SpawnProjectile(source, target, spawn, spawnPosition, projectileDesc, 0);
        }
    }

    private static void SpawnProjectile(IEffectSource source, IEffectTarget target, ApplySpawnRule spawn, Vector2 spawnPosition, ProjectileDesc projectileDesc, int rowShift)
    {
        var projectile = (Projectile)Stage.Instance.CreateProjectile(projectileDesc, spawnPosition);
        projectile.Initialize(source, target, spawn, rowShift);
    }

    /// <summary>
    /// OutOfField uses grid column -4 on the source's row. OutOfFieldRight uses one column past
    /// Field.Max.x. Source combines the x of the unit's ProjectilePoint with the unit's own y,
    /// falling back to the source position when there is no unit.
    /// </summary>
    private static Vector2 FindProjectileSpawnPosition(IEffectSource source, ApplySpawnRule spawn)
    {
        switch (spawn.Column)
        {
            case ColumnSpawnType.OutOfField:
                Grid gridLeft = new Grid(-4, source.Grid.y);
                return Stage.Instance.Field.ToWorld(gridLeft);

            case ColumnSpawnType.OutOfFieldRight:
                Grid gridRight = new Grid(Stage.Instance.Field.Max.x + 1, source.Grid.y);
                return Stage.Instance.Field.ToWorld(gridRight);

            case ColumnSpawnType.Source:
                if (source.Unit == null)
                {
                    return source.Position;
                }
                var xOffset = new Vector2(source.Unit.ProjectilePoint.position.x, source.Unit.Position.y);
                return xOffset;

            default:
                return source.Position;
        }
    }

    /// <summary>
    /// Units hit by each attack are accumulated with Union, so a later attack with
    /// SkipPreviousTargets can leave them out. Delayed attacks and attacks with no target add
    /// nothing. The last attack's units are never added, because no attack follows it.
    /// </summary>
    private void ApplyAttacks(IEffectSource source, IEffectTarget target, ApplyEffectRule effectRule)
    {
        IEnumerable<Unit> previousTargets = null;

        for (int i = 0; i < effectRule.Attacks.Count; i++)
        {
            ApplyAttackRule attackRule = effectRule.Attacks[i];
            if (attackRule.Delay > 0.0f)
            {
                DelayedEffects.Instance.Add(source, target, attackRule);
                continue;
            }
            IEffectTarget attackTarget = ApplyAttack(source, target, previousTargets, attackRule);
            if (i + 1 >= effectRule.Attacks.Count)
            {
                continue;
            }

            if (!attackTarget.HasTarget)
            {
                continue;
            }

            previousTargets = previousTargets == null ? attackTarget.Units : previousTargets.Union(attackTarget.Units);
        }
    }

    /// <summary>
    /// Fx plays at the resolved target even when that target holds no units. Damage is ceil(Damage
    /// × clamp(1+DamageBonus, 0.1, 10)). For example, 10 with a bonus of 0.25 gives 13, and a bonus
    /// of -2 gives the 0.1 floor and so 1. A critical hit then doubles the rounded value, turning
    /// 13 into 26. One crit roll and one HitArgs object are shared by every unit struck.
    /// </summary>
    private IEffectTarget ApplyAttack(IEffectSource source, IEffectTarget target, IEnumerable<Unit> previousTargets, ApplyAttackRule attackRule)
    {
        if (!attackRule.Enabled)
        {
            return NoEffectTarget.Default;
        }

        IEffectTarget attackTarget = ApplyTargeting(source, target, attackRule, previousTargets);

        if (attackRule.Fx != null)
        {
            PlayFx(source, attackTarget, attackRule.Fx);
        }

        if (attackTarget.Units == null || attackTarget.Units.Count == 0)
        {
            return NoEffectTarget.Default;
        }

        int damage = Mathf.CeilToInt(attackRule.Damage * Mathf.Clamp(1.0f + source.DamageBonus, 0.1f, 10.0f));

        if (source.CriticalChance > 0.0f && UnityEngine.Random.value < source.CriticalChance)
        {
            damage *= 2;
        }

        var hitArgs = new HitArgs
        {
            Source = source,
            Attacker = source.Unit,
            AttackType = attackRule.AttackType,
            Damage = damage,
            TriggerInjured = attackRule.TriggerInjured,
            TriggerMeleeReflect = attackRule.TriggerMeleeReflect,
            AttackRule = attackRule,
            OneShot = attackRule.InstaKill
        };

        for (int i = 0; i < attackTarget.Units.Count; i++)
        {
            Unit targetUnit = attackTarget.Units[i];
            if (targetUnit == null || targetUnit.Dead)
            {
                continue;
            }
            targetUnit.Hit(hitArgs);
        }

        return attackTarget;
    }

    /// <summary>
    /// Delayed knockbacks are queued like the other sub-rule kinds.
    /// </summary>
    private void ApplyKnockbacks(IEffectSource source, IEffectTarget target, ApplyEffectRule effectRule)
    {
        for (int i = 0; i < effectRule.Knockbacks.Count; i++)
        {
            ApplyKnockbackRule knockbackRule = effectRule.Knockbacks[i];
            if (knockbackRule.Delay > 0.0f)
            {
                DelayedEffects.Instance.Add(source, target, knockbackRule);
                continue;
            }
            ApplyKnockback(source, target, knockbackRule);
        }
    }

    /// <summary>
    /// A disabled rule or a Distance of zero or less stops the method before any target search is
    /// made.
    /// </summary>
    private void ApplyKnockback(IEffectSource source, IEffectTarget target, ApplyKnockbackRule knockbackRule)
    {
        if (!knockbackRule.Enabled)
        {
            return;
        }

        if (knockbackRule.Distance <= 0.0f)
        {
            return;
        }

        IEffectTarget knockbackTarget = ApplyTargeting(source, target, knockbackRule, null);

        if (knockbackTarget.Units == null || knockbackTarget.Units.Count == 0)
        {
            return;
        }

        for (int i = 0; i < knockbackTarget.Units.Count; i++)
        {
            Unit unit = knockbackTarget.Units[i];
            ApplyKnockbackToUnit(source, unit, knockbackRule);
        }
    }

    /// <summary>
    /// A unit is skipped when it is dead, has no AI, or lacks a MoveKnockbackAbility. Only then is
    /// chance rolled, independently for each unit.
    /// </summary>
    private static void ApplyKnockbackToUnit(IEffectSource source, Unit unit, ApplyKnockbackRule knockbackRule)
    {
        if (unit == null || unit.Dead)
        {
            return;
        }

        AI ai = unit.AI;
        if (ai == null)
        {
            return;
        }

        var knockback = ai.GetComponent<MoveKnockbackAbility>();
        if (!knockback)
        {
            return;
        }

        if (!Roll(knockbackRule))
        {
            return;
        }

        // The push is horizontal, in the source's facing direction. For example, a unit at (5,1)
        // with the source facing Left and Distance 2 lands at (3,1). The Immovable buff lasts for
        // the knockback Duration.
        Vector2 direction = source.Facing == Facing.Right ? Vector2.right : -Vector2.right;
        Vector2 knockbackPosition = unit.Position + (direction * knockbackRule.Distance);

        unit.Buffs.ApplyBuff(BuffEffectType.Immovable, knockbackRule.Duration);

        var args = new AbilityArgs
        {
            Position = knockbackPosition,
            Height = knockbackRule.Height,
            Duration = knockbackRule.Duration
        };

        ai.Cast(knockback, args);
    }

    /// <summary>
    /// Delayed heals are queued like the other sub-rule kinds.
    /// </summary>
    private void ApplyHeals(IEffectSource source, IEffectTarget target, ApplyEffectRule applyEffectRule)
    {
        for (int i = 0; i < applyEffectRule.Heals.Count; i++)
        {
            ApplyHealRule healRule = applyEffectRule.Heals[i];
            if (healRule.Delay > 0.0f)
            {
                DelayedEffects.Instance.Add(source, target, healRule);
                continue;
            }
            ApplyHeal(source, target, healRule);
        }
    }

    /// <summary>
    /// Heals roll no chance. A null Units list ends the call, and dead or null units are skipped.
    /// </summary>
    private void ApplyHeal(IEffectSource source, IEffectTarget target, ApplyHealRule healRule)
    {
        if (!healRule.Enabled)
        {
            return;
        }

        IEffectTarget buffTarget = ApplyTargeting(source, target, healRule, null);

        if (buffTarget.Units == null)
        {
            return;
        }

        for (int i = 0; i < buffTarget.Units.Count; i++)
        {
            Unit unit = buffTarget.Units[i];
            if (unit == null || unit.Dead)
            {
                continue;
            }
            unit.Heal(healRule.Heal);
        }
    }

    /// <summary>
    /// Delayed buffs are queued like the other sub-rule kinds.
    /// </summary>
    private void ApplyBuffs(IEffectSource source, IEffectTarget target, ApplyEffectRule applyEffectRule)
    {
        for (int i = 0; i < applyEffectRule.Buffs.Count; i++)
        {
            ApplyBuffRule buffRule = applyEffectRule.Buffs[i];
            if (buffRule.Delay > 0.0f)
            {
                DelayedEffects.Instance.Add(source, target, buffRule);
                continue;
            }
            ApplyBuff(source, target, buffRule);
        }
    }

    /// <summary>
    /// Results are combined with OR across the listed buffs. HasBuff passes if the unit has any one
    /// of them, and NotHasBuff passes if any one is missing. For Buffs {A,B} on a unit that has
    /// only A, both types pass. An empty list returns false, so the buff is not applied.
    /// </summary>
    private bool BuffConditionsApply(Unit target, ApplyBuffRule buffRule)
    {
        BuffConditionRule buffCondition = buffRule.BuffCondition;

        var conditions = false;
        foreach (string buff in buffCondition.Buffs)
        {
            switch (buffCondition.Type)
            {
                case BuffConditionType.HasBuff:
                    conditions = target.Buffs.HasBuff(buff) || conditions;
                    break;

                case BuffConditionType.NotHasBuff:
                    conditions = !target.Buffs.HasBuff(buff) || conditions;
                    break;
            }
        }

        return conditions;
    }

    /// <summary>
    /// A chance of zero or less exits before the target search. Any other chance is rolled per unit
    /// in ApplyBuffToUnit. A null BuffCondition applies the buff without any check.
    /// </summary>
    private void ApplyBuff(IEffectSource source, IEffectTarget target, ApplyBuffRule applyBuffRule)
    {
        if (!applyBuffRule.Enabled)
        {
            return;
        }

        if (applyBuffRule.Chance <= 0.0f)
        {
            return;
        }

        IEffectTarget buffTarget = ApplyTargeting(source, target, applyBuffRule, null);
        if (buffTarget == null)
        {
            Log.ErrorNullRef("GameEffect", "buffTarget", this);
            return;
        }

        if (!buffTarget.HasTarget)
        {
            return;
        }

        if (buffTarget.Units == null)
        {
            return;
        }

        for (int i = 0; i < buffTarget.Units.Count; i++)
        {
            Unit unit = buffTarget.Units[i];
            if (unit == null || unit.Dead)
            {
                continue;
            }

            if (applyBuffRule.BuffCondition == null ||
                BuffConditionsApply(unit, applyBuffRule))
            {
                ApplyBuffToUnit(applyBuffRule, unit);
            }
        }
    }

    /// <summary>
    /// The chance roll guards removal as well as application. When Remove is set, the named buff is
    /// expired instead of applied.
    /// </summary>
    private static void ApplyBuffToUnit(ApplyBuffRule applyBuffRule, Unit unit)
    {
        if (!Roll(applyBuffRule))
        {
            return;
        }

        if (applyBuffRule.Remove)
        {
            unit.Buffs.ExpireBuff(applyBuffRule.Buff);
        }
        else
        {
            unit.Buffs.ApplyBuff(applyBuffRule.Buff, applyBuffRule.Duration, applyBuffRule.FlatShieldBonus);
        }
    }

    /// <summary>
    /// A chance of 1 or more passes and a chance of 0 or less fails, both without drawing a random
    /// number. Otherwise a draw of Random.value at or below chance passes. For example, with chance
    /// 0.3 a draw of 0.25 passes and 0.31 fails.
    /// </summary>
    private static bool Roll(IChanceRule chanceRule)
    {
        float chance = chanceRule.Chance;
        if (chance >= 1.0f)
        {
            return true;
        }

        if (chance <= 0.0f)
        {
            return false;
        }

        float value = UnityEngine.Random.value;
        if (value <= chance)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Runs one sub-rule straight away without checking Delay again, so it is not queued a second
    /// time. Attacks run here get no previous-target set. An unhandled RuleType throws.
    /// </summary>
    public void ApplyDelayedEffect(IEffectSource source, IEffectTarget target, ITimedRule rule)
    {
        switch (rule.Type)
        {
            case RuleType.Attack:
                ApplyAttack(source, target, null, rule as ApplyAttackRule);
                break;

            case RuleType.Buff:
                ApplyBuff(source, target, rule as ApplyBuffRule);
                break;

            case RuleType.Heal:
                ApplyHeal(source, target, rule as ApplyHealRule);
                break;

            case RuleType.Knockback:
                ApplyKnockback(source, target, rule as ApplyKnockbackRule);
                break;

            case RuleType.Spawn:
                ApplySpawn(source, target, rule as ApplySpawnRule);
                break;

            case RuleType.Fx:
                PlayFx(source, target, rule as FxRule);
                break;

            default:
                throw new ArgumentOutOfRangeException(rule.Type.ToString());
        }
    }
}
