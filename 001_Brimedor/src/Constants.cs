using UnityEngine;

/// <summary>
/// Shared battle prefabs and timings, set in the inspector.
/// </summary>
public class Constants : Singleton<Constants>
{
    public GameObject ZappedSkeletonPrefab;
    public GameObject IceBlockPrefab;
    public GameObject IcingEndEffect;
    public GameObject BurnOutItemEffectPrefab;
    public GameObject BoulderImpactPrefab;
    public GameObject SquashPrefab;
    public GameObject LightningDeathPrefab;
    public GameObject BurnOutEffectPrefab;
    public GameObject PileOfAshesPrefab;

    /// <summary>
    /// Depth of a unit; an ice block sits half of it in front of the unit.
    /// </summary>
    public float UnitThickness = 0.1f;

    /// <summary>
    /// Seconds the trolls celebrate after a victory before the end screen.
    /// </summary>
    public float RavePartyDuration = 3f;

    /// <summary>
    /// Seconds before, and during, the camera's move to what ended a lost level.
    /// </summary>
    public float FocusDelay = 0.5f;
    public float FocusDuration = 1f;
}
