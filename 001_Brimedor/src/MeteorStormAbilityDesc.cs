/*
 * Ability description with a meteor description and min/max grid bounds, run by
 * MeteorStormAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class MeteorStormAbilityDesc : AbilityDesc
{
    public MeteorDesc Meteor;

    public GridDesc GridMin;
    public GridDesc GridMax;

    public override Type Logic { get { return typeof(MeteorStormAbility); } }
}
