/*
 * Field-less ability description whose Logic type is BlowHornAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class BlowHornAbilityDesc : AbilityDesc
{
    public override Type Logic { get { return typeof(BlowHornAbility); } }
}
