/*
 * Field-less ability description whose Logic type is LeapAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class LeapAbilityDesc : AbilityDesc
{
    public override Type Logic { get { return typeof(LeapAbility); } }
}
