/*
 * Field-less ability description whose Logic type is DragAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class DragAbilityDesc : AbilityDesc
{
    public override Type Logic { get { return typeof(DragAbility); } }
}
