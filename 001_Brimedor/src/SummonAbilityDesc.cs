/*
 * Field-less ability description whose Logic type is SummonAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class SummonAbilityDesc : AbilityDesc
{
    public override Type Logic { get { return typeof(SummonAbility); } }
}
