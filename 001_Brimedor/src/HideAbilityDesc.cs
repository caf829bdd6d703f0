/*
 * Ability description with armor and a hidden timeout, run by HideAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class HideAbilityDesc : AbilityDesc
{
    public int Armor;
    public float HiddenTimeout;
    public override Type Logic { get { return typeof(HideAbility); } }
}
