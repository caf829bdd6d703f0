/*
 * Ability description with a tile damage, a tile count and a column range, run by RagnarokAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class RagnarokAbilityDesc : AbilityDesc
{
    public int TileDamage;
    public int TileCount;
    public int FromColumn;
    public int ToColumn;
    public override Type Logic { get { return typeof(RagnarokAbility); } }
}
