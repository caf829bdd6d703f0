/*
 * Ability whose action only writes a debug log entry naming itself.
 */
using UnityEngine;

public class GenericAbility : Ability
{
    protected override void DoAction()
    {
        Debug.Log("DoAction()", this);
    }
}
