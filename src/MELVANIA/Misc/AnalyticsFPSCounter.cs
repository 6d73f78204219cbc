using UnityEngine;
using MELVANIA.Managers;

namespace MELVANIA.Misc
{
    /// <summary>
    /// Sits beside AnalyticsManager and counts frames and seconds of the current run, only while
    /// the run is on and unpaused.
    /// </summary>
    public class AnalyticsFPSCounter : MonoBehaviour
    {
        public int framesCount;
        public float runDuration;

        private bool isCounting;

        /// <summary>
        /// Zeroes both counters and starts counting.
        /// </summary>
        public void RunStart()
        {
            framesCount = 0;
            runDuration = 0f;
            isCounting = true;
        }

        void Update()
        {
            // The manager outlives scenes, so there may be no RunManager in the current one.
            if (isCounting && RunManager.instance != null && RunManager.instance.inRun && !RunManager.instance.paused)
            {
                framesCount++;
                runDuration += Time.deltaTime;
            }
        }
    }
}
