/*
 * Collects per-run and per-session figures and sends them as Unity Analytics custom events.
 * RunStart clears the run counters and restarts the FPS counter. RunEnd then fills score, gold
 * picked, kills, duration and average frame rate from ScoreManager and fpsCounter, bumps the
 * session run count and sends two events. SessionEnd sends the session counters with the current
 * coin balance from GameManager, and the remaining public methods each wrap one value into a
 * one-entry dictionary and send it at once. One persistent instance is kept through the same
 * singleton pattern as the other managers.
 */
using System.Collections.Generic;
using UnityEngine;
using MELVANIA.Misc;
using UnityEngine.Analytics;
using System;

namespace MELVANIA.Managers
{
    public class AnalyticsManager : MonoBehaviour
    {
        public static AnalyticsManager instance;
        /// <summary>
        /// Must be assigned, since RunStart and RunEnd both call into it.
        /// </summary>
        public AnalyticsFPSCounter fpsCounter;

        //session tracking variables

        public int sessionGoldEarned;
        /// <summary>
        /// Public counters reported by SessionEnd; nothing in this class increases them, so they
        /// carry whatever other code writes.
        /// </summary>
        public int sessionGoldSpent;
        public int sessionFinalGold;
        public int sessionDurationSeconds;
        public int sessionCompletedRunsCount;
        public int sessionFreeGoldPlayCount;

        /// <summary>
        /// Captured in Start from local time; the shown methods never read it.
        /// </summary>
        DateTime sessionStart;

        //each run

        public int stageReached;

        public int runScore;
        public int runShipIndex;
        public int runDurationSeconds;

        /// <summary>
        /// Reset by RunStart and sent by RunEnd as they stand; unlike runGoldPicked, RunEnd does
        /// not overwrite these drop and pickup counts.
        /// </summary>
        public int runGoldDropped;
        public int runGoldPicked;

        public int runHealthDropped;
        public int runHealthPicked;

        public int runPickupsDropped;
        public int runPickupsPicked;

        public bool hasClickedAdInRun;

        public int averageFPS;

        public bool hasClickedContinueInRun;

        public int enemiesKilled;

        //awake
        private void Awake()
        {
            //Singleton setup
            if (instance == null)
            {
                // The first instance persists across scene loads and duplicates destroy their
                // GameObject.
                DontDestroyOnLoad(gameObject);
                instance = this;
            }
            else if (instance != this)
            {
                Destroy(gameObject);
            }
        }

        // Use this for initialization
        void Start()
        {
            //get start time
            sessionStart = DateTime.Now;
        }

        public void Init()
        {

        }

        //called when run is started
        public void RunStart(int shipIndex)
        {
            //reset data points for run
            stageReached = 0;
            runScore = 0;
            runShipIndex = shipIndex;
            runDurationSeconds = 0;

            runGoldDropped = 0;
            runGoldPicked = 0;

            runHealthDropped = 0;
            runHealthPicked = 0;

            runPickupsDropped = 0;
            runPickupsPicked = 0;

            // Both flags start false on each run; this class never sets them true.
            hasClickedAdInRun = false;
            hasClickedContinueInRun = false;

            enemiesKilled = 0;

            //FPS
            fpsCounter.RunStart();
        }

        //Called when the player dies
        public void RunEnd(int _stageReached)
        {
            stageReached = _stageReached;

            //get run fps

            runDurationSeconds = (int)fpsCounter.runDuration;
            // Reads ScoreManager's current values at call time, so the figures are whatever it
            // holds when RunEnd is called.
            runScore = ScoreManager.instance.CurrentScore;
            runGoldPicked = ScoreManager.instance.coinsCollected;
            // Integer division truncates and the guard avoids dividing by zero: 1830 frames over
            // 30 seconds gives 61, and a run under one second, whose duration truncates to 0,
            // reports 0.
            averageFPS = runDurationSeconds > 0 ? (fpsCounter.framesCount / runDurationSeconds) : 0;

            enemiesKilled = ScoreManager.instance.enemiesKilled;

            //run completions
            sessionCompletedRunsCount++;

            //run has ended, send these parameters ALL at the same time
            Dictionary<string, object> runStatsDictionary = new Dictionary<string, object>
        {
            { "stageReached", stageReached },
            { "runScore", runScore },
            { "runShip", runShipIndex },
            { "runDuration", runDurationSeconds },
            { "runGoldDropped", runGoldDropped },
            { "runGoldPicked", runGoldPicked },
            { "runHealthDropped", runHealthDropped },
            { "runHealthPicked", runHealthPicked },
            { "runPickupsDrops", runPickupsDropped },
            { "runPickupsPicked", runPickupsPicked }
        };

            Dictionary<string, object> playerPerformanceDictionary = new Dictionary<string, object>
        {
             { "hasClickedAdInRun", hasClickedAdInRun },
             { "hasClickedContinueInRun", hasClickedContinueInRun },
             { "averageFrameRate", averageFPS},
             { "EnemiesKilled", enemiesKilled }
        };

            //analytics run events
            Analytics.CustomEvent("RunEnd1", runStatsDictionary);
            // The run figures are split over two events, and the first dictionary already holds
            // ten entries.
            Analytics.CustomEvent("RunEnd2", playerPerformanceDictionary);
        }

        //ship purchase funnel
        public void ShipPurchased(int shipIndex)
        {
            Dictionary<string, object> shipPurchaseDictionary = new Dictionary<string, object>
        {
            { "shipID", shipIndex }
        };

            //Send data
            Analytics.CustomEvent("ShipPurchasedFunnel", shipPurchaseDictionary);
        }

        //got new weapon
        public void GunChange(int gunIndex)
        {

        }

        //session ended
        public void SessionEnd()
        {
            // The bank balance is read live from GameManager when the session ends, while the
            // other values are the accumulated counters.
            sessionFinalGold = GameManager.instance.coins;

            Dictionary<string, object> sessionStatsDictionary = new Dictionary<string, object>
        {
            { "sessionGoldEarned", sessionGoldEarned },
            { "sessionGoldSpent", sessionGoldSpent },
            { "totalBankBalance", sessionFinalGold },
            { "totalRunsInSession", sessionCompletedRunsCount },
            { "sessionFreeGoldAdPlayCount", sessionFreeGoldPlayCount }
        };

            //analytics run events
            Analytics.CustomEvent("SessionEnd", sessionStatsDictionary);
        }

        //tutorial stage funnel
        public void TutorialFunnel(int currentTutorialIndex)
        {
            Dictionary<string, object> tutorialFunnelDictionary = new Dictionary<string, object>
        {
            { "TutorialStage", currentTutorialIndex }
        };

            //analytics run events
            Analytics.CustomEvent("currentTutorialStage", tutorialFunnelDictionary);
        }

        //game flow funnel
        public void GameFlowFunnel(int currentLocationInGame)
        {
            Dictionary<string, object> gameFlowFunnelDictionary = new Dictionary<string, object>
        {
            { "GameFlowStage", currentLocationInGame }
        };

            //analytics run events
            Analytics.CustomEvent("currentGameFlowStage", gameFlowFunnelDictionary);
        }

        //program feedback
        public void SendFeedback(string feedback)
        {
            Dictionary<string, object> feedbackDictionary = new Dictionary<string, object>
        {
            { "Feedback", feedback }
        };

            //analytics run events
            Analytics.CustomEvent("Feedback", feedbackDictionary);
        }
    }

}
