/*
 * Ability description with ice and freeze durations, run by FreezeVikingsAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class FreezeVikingsAbilityDesc : AbilityDesc
{
    public float IceDuration;
    public float FreezeDuration;
    public override Type Logic { get { return typeof(FreezeVikingsAbility); } }
}
