/*
 * Shows a pickup icon above something that has Count items waiting. Update opens the icon once
 * Count is positive and timeBeforeOpen seconds have passed since the last Harvest. Show delays the
 * opening by a random 0 to 1 second and skips it if the icon is already visible or an open is
 * pending. Harvest records the time and hides the icon, which restarts the wait. Example:
 * harvested at t=100 with the default 10 seconds, the icon reopens after t=110.
 */
using JetBrains.Annotations;
using UnityEngine;

namespace Brimedor.Village
{
    public class ResourceIcon : BehaviourExt
    {
        [SerializeField] private Animator animator;
        [SerializeField] private GameObject content;
        [SerializeField] private ParticleSystem particles;

        private float timeHarvested;

        [SerializeField] private float timeBeforeOpen = 10f;

        public int Count { get; set; }

        public bool IsActive
        {
            get { return content.activeSelf; }
        }

        private void Show()
        {
            // The random delay is scheduled through Invoke by method name, so Play must keep that
            // name.
            if (!content.activeSelf && !IsInvoking("Play"))
                Invoke("Play", Random.Range(0f, 1f));
        }

        [UsedImplicitly]
        private void Play()
        {
            content.SetActive(true);
            animator.Play("Open");
            if (particles)
                particles.Play(true);
        }

        public void Hide()
        {
            if (content.activeSelf)
                content.SetActive(false);

            if (particles)
                particles.Stop(true);
        }

        public void Harvest()
        {
            timeHarvested = Time.time;
            Hide();
        }

        [UsedImplicitly]
        public void Update()
        {
            if (Count > 0 && Time.time > timeHarvested + timeBeforeOpen)
                Show();
        }
    }
}
