/*
 * Grabs a unit and kills it after the ability's Duration. IsValid must run first, because it fills
 * targets from a 1x1 All-mode search at the unit's target. DoCast then picks one, stuns it, sets a
 * dissolve death, takes it off the stage and draws it just in front of the dragger. DoInterrupt
 * unstuns the victim and restores its saved depth.
 */
using System.Collections;
using System.Collections.Generic;
using TrollsModel;
using TrollsModel.Rules;
using UnityEngine;

/// <summary>
/// A drag ability
/// </summary>
public class DragAbility : Ability
{
    private float targetZ;

    private IList<Unit> targets;

    public override bool IsValid(AbilityArgs args)
    {
        if (!base.IsValid(args))
        {
            return false;
        }

        var targetRule = new TargetingRule
        {
            Mode = TargetingType.All,
            Height = 1,
            Width = 1
        };

        targets = Targeting.FindTarget(Unit.Source, Unit.Target, targetRule, null).Units;
        return targets.Count > 0;
    }

    protected override void DoCast()
    {
        base.DoCast();

        // Random.Range with ints excludes the upper bound, so any index from 0 to Count-1 can be
        // picked.
        Args.Target = targets[Random.Range(0, targets.Count)];
        Args.Target.OnStun();
        Args.Target.Death = Death.Dissolve;

        Stage.Instance.RemoveUnit(Args.Target, true);

        targetZ = Args.Target.transform.position.z;
        Args.Target.transform.SetZ(Unit.transform.position.z + 0.1f);
    }

    protected override void DoAction()
    {
        base.DoAction();
        StartPausableCoroutine(Action());
    }

    private IEnumerator Action()
    {
        var startTime = Stage.Instance.Time;
        // The Unity object test on Args.Target ends the wait early once the victim has been
        // destroyed.
        while (Stage.Instance.Time < startTime + Duration && Args.Target)
        {
            yield return null;
        }

        if (Args.Target)
        {
            Args.Target.Kill(Rule.Death, Unit.UnitRule);
        }
        OnFinishedAction();
    }

    protected override void DoInterrupt()
    {
        base.DoInterrupt();

        if (Args.Target)
        {
            Args.Target.OnUnStun();
            Args.Target.transform.SetZ(targetZ);
        }
    }
}
