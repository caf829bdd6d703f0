/*
 * Ability valid only when the base checks pass and a target exists. On cast it detaches the unit's
 * item, when there is a unit, before the base action runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KaboomAbility : Ability
{
    private IEnumerable<Unit> targets;

    private Grid center;
    /// <summary>
    /// While a unit is set, its grid is returned and any stored value is ignored. The stored center
    /// is used only when there is no unit.
    /// </summary>
    public Grid Center
    {
        get
        {
            if (Unit != null)
            {
                return Unit.Grid;
            }
            return center;
        }
        set { center = value; }
    }


    public override bool IsValid(AbilityArgs args)
    {
        if (!base.IsValid(args))
        {
            return false;
        }

        return HasTarget();
    }

    protected override void DoCast()
    {
        base.DoCast();
        if (Unit != null)
        {
            Unit.DetachItem();
        }
    }

    protected override void DoAction()
    {
        base.DoAction();
    }
}
