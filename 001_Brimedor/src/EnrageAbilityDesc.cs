/*
 * Ability description with a buff duration, run by EnrageAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class EnrageAbilityDesc : AbilityDesc
{
    public float BuffDuration;
    public override Type Logic { get { return typeof(EnrageAbility); } }
}
