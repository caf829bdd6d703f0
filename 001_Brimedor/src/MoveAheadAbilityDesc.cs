/*
 * Ability description whose obstacle distance defaults to 1, run by MoveAheadAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class MoveAheadAbilityDesc : AbilityDesc
{
    public float DistanceToObstacle = 1.0f;

    public override Type Logic { get { return typeof(MoveAheadAbility); } }
}
