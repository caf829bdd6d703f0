/*
 * Attack ability description that adds three damage tiers and a tile damage, run by
 * OdinThrowSpearAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class OdinThrowSpearAbilityDesc : AttackAbilityDesc
{
    public int EpicentreDamage;
    public int NearDamage;
    public int FarDamage;

    public int TileDamage;
    public override Type Logic { get { return typeof(OdinThrowSpearAbility); } }
}
