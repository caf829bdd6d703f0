/*
 * Field-less ability description whose Logic type is MoveToPointAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveToPointAbilityDesc : AbilityDesc
{
    public override Type Logic { get { return typeof(MoveToPointAbility); } }
}
