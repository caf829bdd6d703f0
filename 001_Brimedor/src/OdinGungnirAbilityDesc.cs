/*
 * Ability description with min and max grid bounds, run by OdinGungnirAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class OdinGungnirAbilityDesc : AbilityDesc
{
    public GridDesc GridMin;
    public GridDesc GridMax;
    public override Type Logic { get { return typeof(OdinGungnirAbility); } }
}
