/*
 * Ability description with a buff duration, run by BuffAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class BuffAbilityDesc : AbilityDesc
{
    public float BuffDuration;
    public override Type Logic { get { return typeof(BuffAbility); } }
}
