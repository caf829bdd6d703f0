/*
 * Ability description with a speed, run by MoveKnockbackAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveKnockbackAbilityDesc : AbilityDesc
{
    public float Speed;
    public override Type Logic { get { return typeof(MoveKnockbackAbility); } }
}
