/*
 * Loads one ImpactAudioDesc asset from Resources, which Unity does automatically through the
 * RuntimeInitializeOnLoadMethod attribute. It then plays a sound for each hit unit, chosen by the
 * attack's audio tag together with that unit's ImpactSoundTag.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using UnityEngine;

public static class ImpactAudioService
{
    private static ImpactAudioDesc impactAudioDesc;
    private static string path = "AudioDescs/ImpactAudioDesc";

    [UsedImplicitly]
    [RuntimeInitializeOnLoadMethod]
    public static void Init()
    {
        impactAudioDesc =
                Resources.Load<ImpactAudioDesc>(
                    path);
    }

    /// <summary>
    /// An empty tag or a null list returns at once. Null units and units without a UnitRule are
    /// skipped. Each remaining unit triggers its own playback, so three valid units give three
    /// plays.
    /// </summary>
    public static void PlaySound(string audioTag, IList<Unit> units)
    {
        if (string.IsNullOrEmpty(audioTag))
        {
            return;
        }

        if (units == null)
        {
            return;
        }

        for (int i = 0; i < units.Count; i++)
        {
            Unit unit = units[i];
            if (unit == null)
            {
                continue;
            }

            var unitRule = unit.UnitRule;
            if (unitRule == null)
            {
                continue;
            }

            Play(audioTag, unitRule.ImpactSoundTag);
        }
    }

    private static void Play(string attackAudioTag, string impactAudioTag)
    {
        impactAudioDesc.PlaySound(attackAudioTag, impactAudioTag);
    }
}
