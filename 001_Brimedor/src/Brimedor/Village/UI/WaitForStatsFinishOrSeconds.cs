/*
 * StatsPanel's coroutine wait. It stops waiting as soon as the panel's Finish flag is true, or
 * once Time.time reaches the start time plus the given seconds.
 */
using UnityEngine;

namespace Brimedor.Village.UI
{
    public class WaitForStatsFinishOrSeconds : CustomYieldInstruction
    {
        private float endTime;

        private readonly StatsPanel statsPanel;

        public WaitForStatsFinishOrSeconds(float seconds, StatsPanel statsPanel)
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
