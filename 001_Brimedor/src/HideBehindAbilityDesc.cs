/*
 * Ability description naming a unit, run by HideBehindAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class HideBehindAbilityDesc : AbilityDesc
{
    public UnitDesc Unit = null;
    public override Type Logic { get { return typeof(HideBehindAbility); } }
}
