/*
 * Ability description listing grids, run by SpawnAmbushTileAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class SpawnAmbushTileAbilityDesc : AbilityDesc
{
    public GridDesc[] Grids;
    public override Type Logic { get { return typeof(SpawnAmbushTileAbility); } }
}
