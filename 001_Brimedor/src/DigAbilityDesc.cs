/*
 * Ability description with an invulnerability flag, run by DigAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class DigAbilityDesc : AbilityDesc
{
    public bool GrantInvulnerability;
    public override Type Logic { get { return typeof(DigAbility); } }
}
