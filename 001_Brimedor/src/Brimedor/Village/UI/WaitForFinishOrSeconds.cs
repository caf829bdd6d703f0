/*
 * Coroutine wait used by SkillsPanel. It ends when the given number of seconds of Time.time has
 * passed or when the panel's Finish flag is set, whichever comes first.
 */
using UnityEngine;

namespace Brimedor.Village.UI
{
    public class WaitForFinishOrSeconds : CustomYieldInstruction 
    {
        private float endTime;

        private readonly SkillsPanel statsPanel;

        public WaitForFinishOrSeconds(float seconds, SkillsPanel statsPanel)
        {
            endTime = Time.time + seconds;
            this.statsPanel = statsPanel;
        }

        public override bool keepWaiting
        {
            get { return !statsPanel.Finish && Time.time < endTime; }
        }

    }
}
