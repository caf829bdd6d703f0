/*
 * Plays a pooled icon particle effect for its particle system's duration, then stops it and
 * reports to the village or mojo effect manager, chosen by Village.
 */
using System;
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Village
{
    public class HarvestIconEffect : BehaviourExt
    {
        [SerializeField]
        private GameObject prefab;

        [SerializeField]
        private ParticleSystem system;

        private float duration;

        [NonSerialized]
        private bool isActivated;

        private float timeStarted = -1;

        public GameObject Prefab { get { return prefab; } }

        public bool Village { get; set; }

        public bool IsActivated
        {
            get
            {
                return isActivated;
            }
            set
            {
                isActivated = value;
                // A timer of -1 means not running; activating starts it at 0.
                timeStarted = value ? 0 : -1;
                system.Play();
            }
        }

        public override void Awake()
        {
            base.Awake();

            // Caches the duration once, so Update compares the elapsed time against a fixed value.
            duration = system.duration;
        }

        [UsedImplicitly]
        public void Update()
        {
            if (!IsActivated) return;

            if (timeStarted < 0) return;

            timeStarted += Time.deltaTime;

            // Reached once the accumulated frame time covers the cached duration.
            if (timeStarted >= duration)
            {
                system.Stop();

                if (Village) {
                    Singleton<HarvestingEffectManager>.Instance.EndEffect(this);
                } else {
                    Singleton<MojoEffectManager>.Instance.EndEffect(this);
                }
                
            }
        }
    }
}
