using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The impact sounds: which audio item plays when an attack with one audio tag hits a unit with
/// one impact tag. An entry without an impact tag plays for any unit the attack hits.
/// </summary>
public class ImpactAudioDesc : ScriptableObject
{
    [Serializable]
    public class ImpactSound
    {
        public string AttackTag;
        public string ImpactTag;
        [Audio] public string Audio;
    }

    [SerializeField]
    private List<ImpactSound> sounds = new List<ImpactSound>();

    public void PlaySound(string attackTag, string impactTag)
    {
        var sound = sounds.FindFirstOrDefault(entry => entry.AttackTag == attackTag && entry.ImpactTag == impactTag)
                    ?? sounds.FindFirstOrDefault(entry => entry.AttackTag == attackTag && string.IsNullOrEmpty(entry.ImpactTag));
        if (sound != null)
        {
            AudioController.Play(sound.Audio);
        }
    }
}
