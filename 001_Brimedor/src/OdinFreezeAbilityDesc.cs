/*
 * Ability description with ice and freeze radii and durations, run by OdinFreezeAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class OdinFreezeAbilityDesc : AbilityDesc
{
    public float IceRadius;
    public float IceDuration;
    public float FreezeRadius;
    public float FreezeDuration;
    public override Type Logic { get { return typeof(OdinFreezeAbility); } }
}
