/*
 * Field-less ability description whose Logic type is VisualAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class VisualAbilityDesc : AbilityDesc
{
    public override Type Logic { get { return typeof(VisualAbility); } }
}
