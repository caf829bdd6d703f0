/*
 * Attack ability description that adds a speed and a hover time, run by OdinSendRavenAbility.
 */
using System;
using UnityEngine;

[Serializable]
public class OdinSendRavenAbilityDesc : AttackAbilityDesc
{
    public float Speed;
    public float HoverOverTime;
    public override Type Logic { get { return typeof(OdinSendRavenAbility); } }
}
