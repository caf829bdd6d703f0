/*
 * Ability description holding GridX, whose Logic type is SpawnUnitAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class IceWallAbilityDesc : AbilityDesc
{
    public int GridX;
    public override Type Logic { get { return typeof(SpawnUnitAbility); } }
}
