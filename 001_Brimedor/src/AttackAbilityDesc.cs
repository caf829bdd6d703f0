/*
 * Field-less ability description whose Logic type is AttackAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class AttackAbilityDesc : AbilityDesc
{
    public override Type Logic { get { return typeof(AttackAbility); } }
}
