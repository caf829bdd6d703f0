/*
 * Ability description with a count, run by SpawnAmbushAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnAmbushAbilityDesc : AbilityDesc
{
    public int Count;
    public override Type Logic { get { return typeof(SpawnAmbushAbility); } }
}
