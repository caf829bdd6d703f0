/*
 * Field-less ability description whose Logic type is ActiveCastAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class ActiveCastAbilityDesc : AbilityDesc
{
    public override Type Logic { get { return typeof(ActiveCastAbility); } }
}
