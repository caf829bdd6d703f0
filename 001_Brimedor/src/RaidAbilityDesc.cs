/*
 * Ability description for RaidAbility: raid type, attack tag, grid bounds, return and lane
 * options, a speed-up, kills in a row (default 1) and AlignX (default 8).
 */
using System;
using UnityEngine;

[Serializable]
public class RaidAbilityDesc : AbilityDesc
{
    public bool Teleportation;
    public string AttackTag;
    public RaidType Type;

    public GridDesc RaidGridMin;
    public GridDesc RaidGridMax;

    public bool Return;
    public bool ReturnToRandomLane;
    public bool StayInColumn;

    public float SpeedUp;

    public int KillsInRow = 1;
    public int AlignX = 8;

    public override Type Logic { get { return typeof(RaidAbility); } }

    public enum RaidType
    {
        MeleeArea,
        MeleeLane,
        MeleeAhead,
        Ranged,
        MeleeAreaClosest
    }
}
