/*
 * Field-less ability description whose Logic type is MoveTeleportationAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveTeleportationAbilityDesc : AbilityDesc
{
    public override Type Logic { get { return typeof(MoveTeleportationAbility); } }
}
