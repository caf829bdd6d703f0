/*
 * Ability description listing patrol grid points, run by PatrolAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class PatrolAbilityDesc : AbilityDesc
{
    public GridDesc[] Points;
    public override Type Logic { get { return typeof(PatrolAbility); } }
}
