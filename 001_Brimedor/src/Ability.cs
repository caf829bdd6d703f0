/*
 * Runs a unit's ability as a pausable coroutine and tracks whether it can be cast again. Cast
 * stores the arguments and, unless the priority is Auto, starts Do. Do locks the unit, calls
 * DoCast, waits out the charge-up and runs DoAction once per action step. It then applies the
 * finish effects, waits the finish time, unlocks the unit and starts the cooldown, which
 * PausableUpdate counts down before setting IsReady again. All phase times are scaled by
 * AttackTimeFactor. Subclasses override the Do* hooks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using JetBrains.Annotations;
using TrollsModel.Rules;
using UnityEngine;

public abstract class Ability : PausableCoroutineBehaviour
{
    private const float MinFactor = 0.2f;
    private const float MaxFactor = 5;
    private const float MinMoveSpeed = 0.1f;
    private const float MaxMoveSpeed = 10;
    /// <summary>
    /// Remaining times at or below this (charge-up, step waits, finish time, initial cooldown) are
    /// not waited on.
    /// </summary>
    private const float Epsilon = 0.001f;

    /// <summary>
    /// Raised from DoAction on every action step of any ability, Auto-priority casts included.
    /// </summary>
    public static event Action<Ability> OnCast;
    private Visual visual;
    private IEffectTarget lastTarget;
    /// <summary>
    /// Starts true; OnFinishedAction also sets it when the rule's condition is marked Once.
    /// </summary>
    public bool Disabled = true;

    public Unit Unit { get; set; }
    public AbilityArgs Args { get; private set; }
    public float CurrentCooldown { get; private set; }
    public bool IsReady { get; private set; }
    public bool FinishedCast { get; private set; }
    public bool FinishedAction { get; private set; }
    public bool Used { get; private set; }
    public AbilityRule Rule { get; set; }

    private float CastTime
    {
        get { return Rule.CastTime * AttackTimeFactor; }
    }

    public Visual Visual
    {
        get { return visual; }
        set { visual = value; }
    }

    public TargetingFlag VisualFlags
    {
        get { return Rule.Targeting == null ? TargetingFlag.All : Rule.Targeting.VisualFlags; }
    }

    public float ChargeUp
    {
        get { return Rule.ChargeUp * AttackTimeFactor; }
    }

    public bool Continuous
    {
        get { return Rule.Continuous; }
    }

    private float Cooldown
    {
        get { return Rule.Cooldown * AttackTimeFactor; }
    }

    private float InitCooldown
    {
        get { return Rule.InitCooldown; }
    }

    public float Duration
    {
        get { return Rule.Duration * AttackTimeFactor; }
    }

    private int MultiAction
    {
        get { return Mathf.Max(Rule.MultiAction, 1); }
    }

    private float AttackSpeedBonus
    {
        get { return Rule.AttackSpeedBonus; }
    }

    private float MoveSpeedBonus
    {
        get { return Rule.MoveSpeedBonus; }
    }

    public virtual AbilityPriority Priority
    {
        get { return AbilityPriority.Standard; }
    }

    public float Chance
    {
        get { return Rule.Chance; }
    }

    public IEffectTarget LastTargets
    {
        get { return lastTarget; }
    }

    /// <summary>
    /// Takes the inverse of one plus the rule and unit attack speed bonuses, clamped to 0.2..5. For
    /// example, bonuses of 0.25 and 0.25 give 1 / 1.5 ≈ 0.67, so a 3 s cast takes 2 s. A total of
    /// exactly zero gives infinity, which clamps to 5.
    /// </summary>
    private float AttackTimeFactor
    {
        get
        {
            var factor = 1 + AttackSpeedBonus;
            if (Unit != null)
                factor += Unit.AttackSpeedBonus;
            return Mathf.Clamp(1 / factor, MinFactor, MaxFactor);
        }
    }

    /// <summary>
    /// Unlike AttackTimeFactor, this is not inverted: bonuses summing to 0.5 give 1.5. It is 0 when
    /// the unit cannot move, and only the rule bonus counts when there is no unit.
    /// </summary>
    public float MoveSpeedFactor
    {
        get
        {
            var factor = 1 + MoveSpeedBonus;
            if (Unit == null)
                return Mathf.Clamp(factor, MinFactor, MaxFactor);
            factor += Unit.MoveSpeedBonus;
            return Unit.CanMove ? Mathf.Clamp(factor, MinFactor, MaxFactor) : 0;
        }
    }

    /// <summary>
    /// Multiplies base speed by MoveSpeedFactor and clamps the result to 0.1..10, so base 4 with
    /// factor 1.5 gives 6.
    /// </summary>
    protected float Speed
    {
        get
        {
            return Unit == null || !Unit.CanMove
                ? 0
                : Mathf.Clamp(Unit.BaseSpeed * MoveSpeedFactor, MinMoveSpeed, MaxMoveSpeed);
        }
    }

    public bool IsValid()
    {
        return IsValid(AbilityArgs.EmptyArgs);
    }

    /// <summary>
    /// Requires the rule condition to hold, the unit's cell to be on the stage and the unit to
    /// stand at a whole-number height. The target grid must be Grid.None or on the stage.
    /// </summary>
    public virtual bool IsValid(AbilityArgs args)
    {
        if (!CheckCondition(Rule.Condition))
            return false;

        if (Unit && !Stage.Instance.Contains(Unit.Grid))
            return false;

        if (Unit)
        {
            // Takes the fractional part of the height, so a unit at y = 2.5 gives 0.5 and the
            // ability counts as invalid.
            var y = Unit.Position.y % 1;
            if (!Mathf.Approximately(y, 0))
                return false;
        }

        return args.Grid.Equals(Grid.None) || Stage.Instance.Contains(args.Grid);
    }

    /// <summary>
    /// A null condition passes, while Incompatible and any unlisted type fail. The health and buff
    /// checks read Unit, so those types need a unit.
    /// </summary>
    protected bool CheckCondition(AbilityConditionRule condition)
    {
        if (condition == null)
            return true;
        switch (condition.Type)
        {
            case AbilityConditionType.None:
                return true;
            case AbilityConditionType.Incompatible:
                return false;
            case AbilityConditionType.HealthPercentBelowEqual:
                return Unit.HealthPercent <= condition.Value;
            case AbilityConditionType.HasBuff:
                var hasBuff = Unit.Buffs.HasBuff(condition.BuffName);
                return hasBuff;
            case AbilityConditionType.HasNotBuff:
                var hasNotBuff = !Unit.Buffs.HasBuff(condition.BuffName);
                return hasNotBuff;
            default:
                return false;
        }
    }

    public void Cast()
    {
        Cast(new AbilityArgs());
    }

    /// <summary>
    /// Ignored while not ready. Auto-priority abilities call DoAction at once without the
    /// coroutine, so they neither lock the unit nor change the ready, used or cooldown state.
    /// </summary>
    public void Cast(AbilityArgs args)
    {
        if (!IsReady)
            return;
        Args = args;
        if (Priority == AbilityPriority.Auto)
            DoAction();
        else
            StartPausableCoroutine(Do());
    }

    /// <summary>
    /// Continuous abilities must call this, because Do polls FinishedAction every frame before
    /// starting the next step.
    /// </summary>
    protected void OnFinishedAction()
    {
        FinishedAction = true;
        if (Rule.Condition != null && Rule.Condition.Once)
            Disabled = true;
    }

    /// <summary>
    /// Only acts mid-cast. It leaves the ability ready with no cooldown applied, unlocks the unit
    /// and then stops the Do coroutine.
    /// </summary>
    public void Interrupt()
    {
        if (FinishedCast)
            return;
        IsReady = true;
        FinishedAction = true;
        FinishedCast = true;
        Used = true;
        if (Unit)
            Unit.UnLock();
        DoInterrupt();
        StopAllCoroutines();
    }

    /// <summary>
    /// CurrentCooldown is not reset here, and SetCooldown only lengthens it. An initial cooldown of
    /// 2 s over a pending 5 s therefore leaves 5 s.
    /// </summary>
    public void Clear()
    {
        InitAbilityRule();

        Used = false;
        FinishedAction = true;
        FinishedCast = true;
        if (InitCooldown > Epsilon)
        {
            IsReady = false;
            SetCooldown(InitCooldown);
        }
        else
            IsReady = true;
    }

    /// <summary>
    /// A negative value becomes float.MaxValue, so the ability never becomes ready on its own. With
    /// 3 s left, SetCooldown(2) keeps 3 s.
    /// </summary>
    public void SetCooldown(float cooldown)
    {
        if (cooldown < 0)
            cooldown = float.MaxValue;
        CurrentCooldown = Mathf.Max(cooldown, CurrentCooldown);
    }

    /// <summary>
    /// OnCast effects read Unit.Source and Unit.Target, so rules with such effects need a unit.
    /// </summary>
    protected virtual void DoCast()
    {
        if (Visual)
            Visual.DoCast(this);
        if (Rule.OnCast != null && Rule.OnCast.Any())
            GameEffects.Instance.ApplyEffects(Unit.Source, Unit.Target, Rule.OnCast);
    }

    protected virtual void DoAction()
    {
        if (Visual)
            Visual.DoAction(this);
        if (OnCast != null)
            OnCast(this);
    }

    protected virtual void DoFinish()
    {
        if (Visual)
            Visual.DoFinish(this);
    }

    protected virtual void DoCooldown()
    {
        if (Visual)
            Visual.DoCooldown(this);
    }

    protected virtual void DoInterrupt()
    {
        if (Visual)
            Visual.DoInterrupt(this);
    }

    public override void Awake()
    {
        base.Awake();
        IsReady = true;
        FinishedAction = true;
        FinishedCast = true;
        CurrentCooldown = 0;
    }

    private void InitAbilityRule()
    {
        // Abilities whose rule name is a generic ability tag keep their rule. Every other ability
        // reloads its rule through OnRulesChanged.
        var unified = Rules.Settings.Battle.GenericAbilityTags.Contains(Rule.Name);
        if (!unified)
            Rules.AddRulesChangedListener(OnRulesChanged, true);
    }

    [UsedImplicitly]
    public void OnDestroy()
    {
        Rules.DeregisterRulesChangedListener(OnRulesChanged);
    }

    private void OnRulesChanged()
    {
        if (Rule == null)
            return;
        // Fetches the rule again by the unit's rule name, the ability name and the unit's current
        // level.
        Rule = Brimedor.UnitService.GetAbility(Unit.Rule.Name, Rule.Name, Unit.Level);
    }

    private IEnumerator Do()
    {
        // These flags are cleared before anything else, so PausableUpdate stops counting the
        // cooldown and any further Cast is ignored.
        IsReady = false;
        FinishedCast = false;
        FinishedAction = false;
        if (Unit)
            Unit.Lock();

        DoCast();
        if (ChargeUp > Epsilon)
            yield return WaitForSeconds(ChargeUp);
        for (var i = 0; i < MultiAction; i++)
        {
            FinishedAction = false;
            DoAction();
            // Continuous steps have no fixed length; the else branch yields frames until
            // OnFinishedAction sets FinishedAction.
            if (!Continuous)
            {
                // Steps are spaced so the last action lands at the end of Duration. With
                // MultiAction 3 and Duration 1.2, Do waits 0.6 s after the first and second
                // actions and none after the third. A single action is followed by the whole
                // Duration.
                var actionDuration = MultiAction == 1 ? Duration : Duration / (MultiAction - 1);
                if ((MultiAction == 1 || i < MultiAction - 1) && actionDuration > Epsilon)
                    yield return WaitForSeconds(actionDuration);
                OnFinishedAction();
            }
            else
                while (!FinishedAction)
                    yield return null;
        }

        if (Rule.OnFinished != null && Rule.OnFinished.Any())
            ApplyAbilityEffects(Unit.Target, Rule.OnFinished);
        DoFinish();

        if (FinishTime > Epsilon)
            yield return WaitForSeconds(FinishTime);
        Used = true;
        FinishedCast = true;
        if (Unit)
        {
            Unit.UnLock();
            Unit.LastCastTime = Stage.Instance.Time;
        }

        // A zero cooldown makes the ability ready at once. A negative cooldown becomes a permanent
        // one through SetCooldown.
        if (Mathf.Abs(Cooldown) > 0)
            SetCooldown(Cooldown);
        else
            IsReady = true;
        DoCooldown();
    }

    public float FinishTime
    {
        // Non-continuous abilities wait whatever CastTime leaves after charge-up and Duration, for
        // example 2 - (0.5 + 1) = 0.5 s at factor 1. A negative remainder gives no wait.
        get { return Continuous ? Rule.FinishTime * AttackTimeFactor : CastTime - (ChargeUp + Duration); }
    }

    public void PausableUpdate()
    {
        // The cooldown counts down only during a fight, between casts and while the unit is on the
        // stage.
        if (!Stage.Instance.Fight || !FinishedCast || !Stage.Instance.Contains(Unit.Grid))
            return;
        CurrentCooldown -= deltaTime;
        if (CurrentCooldown > 0)
            return;
        CurrentCooldown = 0;
        IsReady = true;
    }

    public virtual void OnDie(DeathArgs args)
    {
        // Interrupting first unlocks the unit before the ability returns to the pool.
        Interrupt();
        PoolService.Destroy(this);
    }

    protected IEffectTarget FindTarget()
    {
        // Each search result is kept, so LastTargets returns the latest target.
        lastTarget = Targeting.FindTarget(Unit.Source, Unit.Target, Rule.Targeting, null);
        return lastTarget;
    }

    protected bool HasTarget()
    {
        return FindTarget().HasTarget;
    }

    protected Unit FindTargetUnit()
    {
        return FindTarget().Unit;
    }

    protected IList<Unit> FindTargetUnits()
    {
        return FindTarget().Units;
    }

    public void ApplyAbilityEffects(IEffectTarget target)
    {
        ApplyAbilityEffects(target, Rule.Effects);
    }

    private void ApplyAbilityEffects(IEffectTarget target, IList<ApplyEffectRule> applyEffectRule)
    {
        // Without a unit, the effects come from the default spell source.
        var source = Unit != null ? Unit.Source : SpellEffectSource.Default;
        GameEffects.Instance.ApplyEffects(source, target, applyEffectRule);
    }
}
