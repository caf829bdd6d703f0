/*
 * Ability description with an epicenter offset and three damage tiers, run by KaboomAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class KaboomAbilityDesc : AbilityDesc
{
    public int EpicenterOffset;
    public int EpicentreDamage;
    public int NearDamage;
    public int FarDamage;
    public override Type Logic { get { return typeof(KaboomAbility); } }
}
