/*
 * Ability whose DoAction only defers to the base Ability behaviour.
 */
using System;
using JetBrains.Annotations;
using Brimedor.StateMachine;
using UnityEngine;
using Object = UnityEngine.Object;

public class MeteorStormAbility : Ability
{
    protected override void DoAction()
    {
        base.DoAction();
    }
}
