/*
 * Ability description for SwapLaneAbility: a swap mode, a Y range, and an X offset that defaults
 * to 1.
 */
using System;
using UnityEngine;

[Serializable]
public class SwapLaneAbilityDesc : AbilityDesc
{
    public enum SwapMode
    {
        Relative,
        Range,
        Enemy
    }

    public SwapMode Mode;

    public int RangeMinY;
    public int RangeMaxY;
    public float XOffset = 1;

    public override Type Logic { get { return typeof(SwapLaneAbility); } }
}
