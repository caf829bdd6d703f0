/*
 * Field-less ability description whose Logic type is GenericAbility.
 */
using System;
using UnityEngine;

public class GenericAbilityDesc : AbilityDesc
{
    public override Type Logic { get { return typeof(GenericAbility); } }
}
