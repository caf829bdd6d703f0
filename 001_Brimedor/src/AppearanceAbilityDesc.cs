/*
 * Ability description with a teleportation flag and an idle grid, run by AppearanceAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class AppearanceAbilityDesc : AbilityDesc
{
    public bool Teleportation;
    public GridDesc IdleGrid;
    public override Type Logic { get { return typeof(AppearanceAbility); } }
}
