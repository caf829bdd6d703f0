/*
 * Ability description holding nested ability descriptions, run by ToggleAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class ToggleAbilityDesc : AbilityDesc
{
    public AbilityDesc[] Abilities;
    public override Type Logic { get { return typeof(ToggleAbility); } }
}
