/*
 * Ability description with min and max grid bounds, run by OdinMuninFreezeAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class OdinMuninFreezeAbilityDesc : AbilityDesc
{
    public GridDesc GridMin;
    public GridDesc GridMax;
    public override Type Logic { get { return typeof(OdinMuninFreezeAbility); } }
}
