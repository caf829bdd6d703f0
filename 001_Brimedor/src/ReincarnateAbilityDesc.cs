/*
 * Ability description naming a reincarnation unit and its spawn offsets, run by
 * ReincarnateAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class ReincarnateAbilityDesc : AbilityDesc
{
    public UnitDesc Reincarnation = null;
    public Vector2[] Offsets;
    public override Type Logic { get { return typeof(ReincarnateAbility); } }
}
