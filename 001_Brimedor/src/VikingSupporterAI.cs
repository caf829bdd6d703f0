/*
 * Viking whose lane swap sits in the AI's set only while its attack is not valid. Advance reads
 * the swap's Disabled flag to decide whether to remove it or add it back.
 */
using UnityEngine;

public class VikingSupporterAI : VikingAI
{
    public string AttackTag;
    public string SwapLaneTag;
    private Ability attack;
    private Ability swapLane;

    protected override void Start()
    {
        base.Start();
        attack = GetAbility(AttackTag);
        swapLane = GetAbility(SwapLaneTag);
    }

    protected override void Advance()
    {
        if (attack.IsValid())
        {
            if (!swapLane.Disabled)
                RemoveAbility(swapLane);
        }
        else if (swapLane.Disabled)
            AddAbility(swapLane);
        
        base.Advance();
    }
}
