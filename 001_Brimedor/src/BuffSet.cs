/*
 * Tracks the timed buffs on one unit and keeps a combined status bitmask, shield amounts and
 * material and visual effects in step with them. Buffs are looked up in the rules by name and held
 * once per name; applying one again only lengthens its time and can raise its shield. Removal is
 * deferred: ExpireBuff, ExpireBuffs and HitShield only queue names in expiredBuffs, and Update or
 * ExpireAllBuffs later stops stored visuals, plays on-expire fx and effects, drops the buffs,
 * recomputes status and reapplies material fx. Status changes reach listeners through
 * BuffStatusesAdded and BuffStatusesRemoved, carrying only the bits that changed, and the query
 * members sum effect values over all active buffs' rules.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Brimedor;
using TrollsModel.Rules;
using UnityEngine;

public class BuffSet
{
    /// <summary>
    /// Upper clamp for GetVulnerableModifiers; for example three VulnerableToAll effects with Bonus
    /// 1.5 give 1 + 4.5 = 5.5, which is clamped to 4.
    /// </summary>
    private const float MaxDamageMultiplier = 4f;

    /// <summary>
    /// Visual effects started when a buff is applied, keyed by buff name so they can be stopped
    /// when that buff expires; the key is removed once its effects are stopped.
    /// </summary>
    private readonly Dictionary<string, List<BaseVisualEffect>> visualEffects = new Dictionary<string, List<BaseVisualEffect>>();
    private readonly List<Buff> buffs = new List<Buff>();
    /// <summary>
    /// Names queued for removal and cleared by RemoveExpiredBuffs. Queuing lets HitShield and buff
    /// updates ask for expiry without changing buffs while it is being walked. A name queued twice
    /// is harmless: its second occurrence finds no buff and is skipped.
    /// </summary>
    private readonly List<string> expiredBuffs = new List<string>();

    public event Action<StatusEffectMask> BuffStatusesAdded;
    public event Action<StatusEffectMask> BuffStatusesRemoved;

    public static readonly List<StatusEffectMask> AllStatusEffectTypes;

    private Unit Unit { get; set; }
    /// <summary>
    /// Union of the active buffs' status bits; DoAddBuff ORs bits in, and the value is recomputed
    /// from the remaining buffs only after a removal.
    /// </summary>
    private StatusEffectMask CurrentStatus { get; set; }

    public BuffSet(Unit unit)
    {
        this.Unit = unit;
    }

    static BuffSet()
    {
        // Aliased names count once and flag zero is removed, so the list holds only real status bits.
        AllStatusEffectTypes = new List<StatusEffectMask>(((StatusEffectMask[])System.Enum.GetValues(typeof(StatusEffectMask))).Distinct());
        AllStatusEffectTypes.Remove((StatusEffectMask)0);
    }

    public bool HasStatusEffect(StatusEffectMask statusEffect)
    {
        // True if any of the given bits is set, so a combined mask matches on any single bit.
        return (CurrentStatus & statusEffect) > 0;
    }

    public void ApplyBuff(BuffEffectType buffType, float duration, int flatShieldBonus = 0)
    {
        ApplyBuff(buffType.ToString(), duration, flatShieldBonus);
    }

    /// <summary>
    /// Unknown names are logged and ignored. An existing buff with the same name is not duplicated:
    /// its time is only ever raised, never shortened (applying 3 seconds to a buff with 5 left
    /// keeps 5). ApplyShield runs in both cases, and since it keeps the larger shield, reapplying
    /// never lowers it.
    /// </summary>
    public void ApplyBuff(string buffName, float duration, int flatShieldBonus = 0)
    {
        BuffRule buffRule = Rules.Buffs.TryGetValue(buffName);

        if (buffRule == null)
        {
            Log.Error("Buff", ErrorCode.BuffNotFound, Unit + ": Buff '" + buffName + "' not found.");
            return;
        }

        Buff buff = FindBuff(buffName);

        if (buff == null)
        {
            buff = new Buff(Unit) { Rule = buffRule, TimeLeft = duration };

            AddBuff(buff);
        }
        else if (duration > buff.TimeLeft)
        {
            buff.TimeLeft = duration;
        }

        ApplyShield(buff, flatShieldBonus);
    }

    private Buff FindBuff(string buffName)
    {
        return buffs.FirstOrDefault(buff => buff.Name == buffName);
    }

    private void ApplyShield(Buff buff, int flatShieldBonus)
    {
        var buffEffects = buff.Rule.Effects;
        if (buffEffects == null || buffEffects.Count == 0)
        {
            return;
        }

        foreach (var shieldRule in buffEffects.Where(rule => rule.Type == BuffEffectType.Shield))
        {
            // Shield = ceil(MaxHitPoints × Bonus) + rule FlatBonus + caller bonus; for example 150
            // HP, Bonus 0.1, FlatBonus 5 and an extra 10 give 15 + 15 = 30.
            int shieldPercent = Mathf.CeilToInt(Unit.MaxHitPoints * shieldRule.Bonus);
            int shieldFlat = shieldRule.FlatBonus + flatShieldBonus;

            int shield = shieldFlat + shieldPercent;
            buff.Shield = Mathf.Max(buff.Shield, shield);
        }
    }

    private void AddBuff(Buff buff)
    {
        // Permanent immunity on the unit and temporary immunity from an Untouchable buff both stop
        // the buff from being added.
        if (Unit.IsImmuneToBuff(buff.Name))
        {
            return;
        }

        if (IsTemporarilyBuffImmune(buff))
        {
            return;
        }

        DoAddBuff(buff);
    }

    private void DoAddBuff(Buff buff)
    {
        BuffRule buffRule = buff.Rule;

        // Removal is only queued here, so the listed buffs stay active until the next
        // RemoveExpiredBuffs.
        if (buffRule.RemovesBuffs != null && buffRule.RemovesBuffs.Count > 0)
        {
            ExpireBuffs(buffRule.RemovesBuffs);
        }

        // Bits the rule sets that are not already set; for example rule 0b0110 with current 0b0100
        // gives 0b0010, so the added event carries only new bits.
        StatusEffectMask addedStatuses = buffRule.Status & (buffRule.Status ^ CurrentStatus);

        buffs.Add(buff);

        // UpdateFx re-evaluates the material from the whole list, now including the new buff.
        UpdateFx();
        PlayOnApplyFx(buffRule);

        if (addedStatuses != (StatusEffectMask)0)
        {
            AddStatusFlags(addedStatuses);
        }
    }

    private void PlayOnApplyFx(BuffRule buffRule)
    {
        var fx = buffRule.Fx;
        if (fx == null)
        {
            return;
        }

        var visuals = fx.Visuals;
        if (visuals == null)
        {
            return;
        }

        // Each visual is created at its attachment point and stored under the buff name; if one
        // cannot be created the method returns, so the visuals after it in the list are not
        // created.
        foreach (var fxVisualRule in visuals)
        {
            var visualEffect = CreateVisualEffect(fxVisualRule);
            if (visualEffect == null)
            {
                return;
            }

            StoreVisualEffect(buffRule.Name, visualEffect);
        }
    }

    private void StoreVisualEffect(string buffName, BaseVisualEffect visualEffect)
    {
        List<BaseVisualEffect> effectsList = visualEffects.TryGetValue(buffName);

        if (effectsList == null)
        {
            effectsList = new List<BaseVisualEffect>();
            visualEffects[buffName] = effectsList;
        }

        effectsList.Add(visualEffect);
    }

    private void PlayOnExpiredEffect(Buff buff)
    {
        var buffRule = buff.Rule;
        if (buffRule == null)
        {
            return;
        }

        var effects = buffRule.OnExpired;

        if (effects == null || effects.Count == 0)
        {
            return;
        }

        // On-expire effects are applied with the unit's own Source and Target.
        GameEffects.Instance.ApplyEffects(buff.Unit.Source, buff.Unit.Target, effects);
    }

    private void PlayOnExpiredFx(BuffRule buffRule)
    {
        var fx = buffRule.Fx;
        if (fx == null)
        {
            return;
        }

        var visuals = fx.OnExpired;
        if (visuals == null || visuals.Length == 0)
        {
            return;
        }

        // Expiry visuals are not stored in visualEffects, so nothing in this class stops them
        // later.
        foreach (var fxVisualRule in visuals)
        {
            CreateVisualEffect(fxVisualRule);
        }
    }

    /// <summary>
    /// Returns null when the rule names no visual or the registry has no entry for it; a missing
    /// attachment point falls back to the unit's root transform.
    /// </summary>
    private BaseVisualEffect CreateVisualEffect(BuffFxVisualRule buffFxVisualRule)
    {
        if (buffFxVisualRule.Visual == null)
        {
            return null;
        }

        var registryEntry = EffectRegistry.FindByName(buffFxVisualRule.Visual);

        if (registryEntry == null)
        {
            return null;
        }

        Transform attachmentPoint = Unit.GetAttachmentPoint(buffFxVisualRule.AttachmentPoint);
        if (attachmentPoint == null)
        {
            attachmentPoint = Unit.Transform;
        }

        var visualEffect = PoolService.GetVisualEffect(registryEntry, attachmentPoint, Vector3.zero);
        return visualEffect;
    }

    /**
     * Stops all active visual effects that belong to a buff that's about to expire
     */
    private void StopAllExpiredVisualEffects()
    {
        // Runs before the buffs are removed; names without stored visuals are skipped, and each
        // entry is deleted after stopping so a reapplied buff starts with a fresh list.
        foreach (var expiredBuff in expiredBuffs)
        {
            List<BaseVisualEffect> buffEffects = visualEffects.TryGetValue(expiredBuff);

            if (buffEffects == null)
            {
                // No visual effects stored for this buff (probably it has no FX).
                continue;
            }

            foreach (var visualEffect in buffEffects)
            {
                visualEffect.Stop();
            }

            visualEffects.Remove(expiredBuff);
        }
    }

    /// <summary>
    /// Removes all buffs without performing any other type of expiration. This means that 
    /// the OnExpired visual effects/effects will not be played. Should only be used on 
    /// special occasions, such as when a unit dies.
    /// </summary>
    public void ClearBuffsSilently()
    {
        // Only the queue and the buff list are cleared here; stored visuals and CurrentStatus are
        // not touched.
        expiredBuffs.Clear();
        buffs.Clear();
        UpdateFx();
    }

    public void ExpireBuffs(List<string> buffNames)
    {
        if (buffNames == null || buffNames.Count == 0)
        {
            return;
        }

        // Names are only queued; nothing is removed until RemoveExpiredBuffs runs.
        expiredBuffs.AddRange(buffNames);
    }

    private void UpdateFx()
    {
        // Walks buffs in the order they were added. The first buff whose fx sets a four-component
        // color, a positive decolor or a positive overbright wins and the method returns, so later
        // buffs' material values are not applied. The material is reset only when no buff applies
        // anything.
        foreach (Buff buff in buffs)
        {
            BuffFxRule fxRule = buff.Rule.Fx;
            if (fxRule == null)
            {
                continue;
            }

            bool fxApplied = false;

            float[] color = fxRule.Color;
            if (color != null && color.Length == 4)
            {
                Unit.Settings.MaterialEffect.SetColor(new Color(color[0], color[1], color[2], color[3]));
                fxApplied = true;
            }

            float desat = fxRule.Decolor;
            if (desat > 0)
            {
                Unit.Settings.MaterialEffect.SetDecolor(desat);
                fxApplied = true;
            }

            float overbright = fxRule.Overbright;
            if (overbright > 0)
            {
                Unit.Settings.MaterialEffect.SetOverbright(overbright);
                fxApplied = true;
            }

            if (fxApplied)
            {
                return;
            }
        }

        Unit.Settings.MaterialEffect.ResetValues();
    }

    private void AddStatusFlags(StatusEffectMask newStatusFlags)
    {
        StatusEffectMask currentStatus = CurrentStatus;
        // ORing keeps the existing bits; the event receives only the new flags passed in.
        CurrentStatus |= newStatusFlags;

        if (BuffStatusesAdded != null)
        {
            BuffStatusesAdded(newStatusFlags);
        }
    }

    /// <summary>
    /// Temporary immunity holds only while the unit is Untouchable and some active Untouchable buff
    /// lists this buff's name in RemovesBuffs; a null buff is logged and treated as not immune.
    /// </summary>
    private bool IsTemporarilyBuffImmune(Buff buff)
    {
        if (buff == null)
        {
            Log.ErrorNullRef("Buff", "buff");
            return false;
        }

        if (!HasStatusEffect(StatusEffectMask.Untouchable))
        {
            return false;
        }

        return buffs.Any(currentBuff => RuleGivesTemporaryImmunityToBuff(currentBuff.Rule, buff.Name));
    }

    private static bool RuleGivesTemporaryImmunityToBuff(BuffRule rule, string buffName)
    {
        return (rule.Status & StatusEffectMask.Untouchable) > 0
            && rule.RemovesBuffs != null
            && rule.RemovesBuffs.Contains(buffName);
    }

    public void ExpireBuff(string buffName)
    {
        expiredBuffs.Add(buffName);
    }

    /// <summary>
    /// Sums VulnerableToAll effects. Negative flat bonuses and negative multiplier bonuses are
    /// skipped, the multiplier starts at 1 and is clamped to [1, 4]. For example Bonus 0.5 and 0.25
    /// with FlatBonus 3 and -2 give an increase of 3 and a multiplier of 1.75.
    /// </summary>
    public void GetVulnerableModifiers(out int damageIncrease, out float damageMultiplier)
    {
        damageIncrease = 0;
        damageMultiplier = 1;

        var effects = BuffEffects(BuffEffectType.VulnerableToAll);

        foreach (var effect in effects)
        {
            if (effect.FlatBonus >= 0)
            {
                damageIncrease += effect.FlatBonus;
            }

            if (effect.Bonus < 0)
            {
                continue;
            }

            damageMultiplier += effect.Bonus;
        }

        damageMultiplier = Mathf.Clamp(damageMultiplier, 1.0f, MaxDamageMultiplier);
    }

    /// <summary>
    /// Unlike GetVulnerableModifiers, negative values are summed as given.
    /// </summary>
    public int GetFlatBonus(BuffEffectType buffType)
    {
        if (buffs.Count == 0)
        {
            return 0;
        }

        int total = 0;
        var effects = BuffEffects(buffType);
        foreach (var effect in effects)
        {
            total += effect.FlatBonus;
        }

        return total;
    }

    public float GetBonus(BuffEffectType buffType)
    {
        if (buffs.Count == 0)
        {
            return 0;
        }

        float total = 0;
        var effects = BuffEffects(buffType);
        foreach (var effect in effects)
        {
            total += effect.Bonus;
        }

        return total;
    }

    private IEnumerable<BuffEffectRule> BuffEffects(BuffEffectType buffType)
    {
        return Effects.Where(effect => effect.Type == buffType);
    }

    private bool HasBuffEffect(BuffEffectType buffType)
    {
        return Effects.Any(effect => effect.Type == buffType);
    }

    /// <summary>
    /// Flattens the effect rules of all active buffs, skipping rules with null Effects. The query
    /// is lazy, so each call walks the current list again.
    /// </summary>
    private IEnumerable<BuffEffectRule> Effects
    {
        get
        {
            return buffs
                .Where(buff => buff.Rule.Effects != null)
                .SelectMany(buff => buff.Rule.Effects);
        }
    }

    private void GetModifiers(BuffEffectType buffType, out int flatBonus, out float bonus)
    {
        flatBonus = 0;
        bonus = 0;
        if (buffs.Count == 0)
        {
            return;
        }

        var effects = Effects.Where(effect => effect.Type == buffType);

        foreach (var effect in effects)
        {
            flatBonus += effect.FlatBonus;
            bonus += effect.Bonus;
        }
    }

    public void Update(float deltaTime)
    {
        if (buffs.Count > 0)
        {
            // Walks backwards; the bounds check covers the list shrinking during buff.Update, and
            // the loop stops as soon as the unit is dead. Expired buffs are queued here, not
            // removed.
            for (int i = buffs.Count - 1; i >= 0; i--)
            {
                if (i >= buffs.Count)
                {
                    continue;
                }

                Buff buff = buffs[i];
                if (buff == null)
                {
                    continue;
                }

                if (Unit.Dead)
                {
                    break; // got killed in the previous iteration
                }

                if (buff.Expired)
                {
                    continue;
                }

                buff.Update(deltaTime);

                if (!buff.Expired)
                {
                    continue;
                }

                // Queued by name, so RemoveExpiredBuffs removes the first buff with that name.
                expiredBuffs.Add(buff.Name);
            }
        }

        // Runs every tick, even with no buffs, so names queued through ExpireBuff or HitShield are
        // still processed.
        RemoveExpiredBuffs();
    }

    private void RemoveExpiredBuffs()
    {
        if (expiredBuffs.Count <= 0)
        {
            return;
        }

        // Visuals are stopped for every queued name, whether or not a buff with that name is still
        // present.
        StopAllExpiredVisualEffects();

        int removedBuffs = 0;
        for (int i = 0; i < expiredBuffs.Count; i++)
        {
            string buffName = expiredBuffs[i];
            if (string.IsNullOrEmpty(buffName))
            {
                continue;
            }

            var expiredBuffLocal = buffName;
            Buff expiredBuff = buffs.FirstOrDefault(entry => entry.Name == expiredBuffLocal);
            if (expiredBuff == null)
            {
                continue;
            }

            // Expiry fx and effects play while the buff is still in the list.
            PlayOnExpiredFx(expiredBuff.Rule);
            PlayOnExpiredEffect(expiredBuff);

            buffs.Remove(expiredBuff);
            ++removedBuffs;
        }

        if (removedBuffs > 0)
        {
            // Status is recomputed only when a buff was actually removed.
            UpdateCurrentStatusAfterExpire();
        }

        expiredBuffs.Clear();
        UpdateFx();
    }

    private void UpdateCurrentStatusAfterExpire()
    {
        StatusEffectMask newStatus = ComputeStatusEffectMask;
        // Bits set now but missing from the recomputed mask; for example current 0b0110 and new
        // 0b0010 give removed 0b0100. CurrentStatus is replaced only when some bit drops.
        StatusEffectMask removedStatus = CurrentStatus & (newStatus ^ CurrentStatus);

        if (removedStatus == (StatusEffectMask)0)
        {
            return;
        }

        CurrentStatus = newStatus;

        if (BuffStatusesRemoved != null)
        {
            BuffStatusesRemoved(removedStatus);
        }
    }

    private StatusEffectMask ComputeStatusEffectMask
    {
        get
        {
            // ORs every active buff's status; an empty list yields 0.
            return buffs
                .Select(buff => buff.Rule.Status)
                .Aggregate((StatusEffectMask)0, (current, status) => current | status);
        }
    }

    public bool CanAttack
    {
        // Paralyzed or Frozen blocks both attacking and moving.
        get { return (CurrentStatus & (StatusEffectMask.Paralyzed | StatusEffectMask.Frozen)) == 0; }
    }

    public bool CanMove
    {
        get { return (CurrentStatus & (StatusEffectMask.Paralyzed | StatusEffectMask.Frozen)) == 0; }
    }

    public bool IsDamageImmune
    {
        // Based on effect rules, not on status bits.
        get { return HasBuffEffect(BuffEffectType.DamageImmunity); }
    }

    public string DebugStatusString
    {
        get
        {
            if (buffs.Count == 0)
            {
                return string.Empty;
            }

            var builder = new StringBuilder();
            foreach (Buff buff in buffs)
            {
                builder.Append(buff.Name);
                if (buff.Shield > 0)
                {
                    builder.Append(" +" + buff.Shield);
                }

                // Each entry reads like "Name +30(2.5) "; the trailing space is trimmed after the
                // loop.
                builder.Append(string.Format("({0:F1}) ", buff.TimeLeft));
            }

            if (builder.Length > 0)
            {
                builder.Length--;
            }

            return builder.ToString();
        }
    }

    /// <summary>
    /// Sums only positive shields.
    /// </summary>
    public int Shield
    {
        get
        {
            if (buffs.Count == 0)
            {
                return 0;
            }

            int total = 0;
            foreach (Buff buff in buffs)
            {
                if (buff.Shield <= 0)
                {
                    continue;
                }

                total += buff.Shield;
            }

            return total;
        }
    }

    /// <summary>
    /// Acts only while the Shielded bit is set. Shield buffs with the least time left absorb damage
    /// first. A buff whose shield exceeds the remaining damage takes all of it; otherwise it is
    /// drained to zero, queued for expiry and the rest passes on. For example shields 10 (1 s left)
    /// and 30 (5 s left) against 25 damage: the first is drained and queued, the second drops to
    /// 15, and 0 is returned.
    /// </summary>
    public int HitShield(int damage)
    {
        if (!HasStatusEffect(StatusEffectMask.Shielded))
        {
            return damage;
        }

        var buffsToExpire = ShieldBuffsSorted((l, r) => l.TimeLeft.CompareTo(r.TimeLeft));
        foreach (Buff buff in buffsToExpire)
        {
            if (buff.Shield > damage)
            {
                buff.Shield -= damage;
                return 0;
            }

            damage -= buff.Shield;
            buff.Shield = 0;
            ExpireBuff(buff.Name);
        }

        return damage;
    }

    private IEnumerable<Buff> ShieldBuffsSorted(Comparison<Buff> comparison)
    {
        // Sorting a separate list leaves the order of buffs unchanged.
        var shieldBuffs = buffs.Where(buff => buff.Shield > 0).ToList();
        shieldBuffs.Sort(comparison);
        return shieldBuffs;
    }

    public bool HasBuff(string buffName)
    {
        return buffs.Any(buff => buff.Name == buffName);
    }

    public void Clear()
    {
        // Drops the buffs only; the queue, stored visuals and status are left as they are.
        buffs.Clear();
    }

    public void ExpireAllBuffs()
    {
        // Every buff is queued and then removed in one pass, so on-expire fx and effects play for
        // each of them.
        var count = buffs.Count;
        for (var i = 0; i < count; i++)
        {
            Buff removedBuff = buffs[i];
            ExpireBuff(removedBuff.Name);
        }

        RemoveExpiredBuffs();
    }
}
