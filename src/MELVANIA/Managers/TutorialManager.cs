/*
 * Runs the tutorial as a chain of numbered missions. Each MissionNStart raises its flag in
 * missions and then shows a message, places a crate or spawns enemies through Spawner.DirectSpawn.
 * Each MissionNEnd clears the flag and schedules the next start with a string-named Invoke. Player
 * actions enter through TraveledToTravelPoint, CratePickedUp, SpellCasted, RescueOver and
 * InstructionRead, which end whichever mission is waiting. The chain begins in Start and finishes
 * by recording the tutorial as seen and loading the game scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Components.GameObject;
using UnityEngine.UI;
using MELVANIA.Enemy;
using MELVANIA.Pickup;
using MELVANIA.Formation;
using MELVANIA.Enums;
using MELVANIA.Managers;
using FluffyUnderware.Curvy;

namespace MELVANIA.Managers
{
    public class TutorialManager : MonoBehaviour
    {
        public static TutorialManager instance;

        /// <summary>
        /// Read by index 0 to 8. Mission numbers do not match message indices, so Mission4Start
        /// shows message 3 and Mission17Start shows message 8.
        /// </summary>
        [Multiline]
        public string[] instructionMessages;
        private int instructionIndex;
        public float instructionMissionDelay;

        /// <summary>
        /// One flag per mission, true from its Start to its End; only indices 0 to 17 are used.
        /// </summary>
        private bool[] missions = new bool[25];

        public GameObject travelPoint1;
        public GameObject travelPoint2;
        /// <summary>
        /// TraveledToTravelPoint uses this to tell the first arrival, which reveals travelPoint2,
        /// from the second, which ends mission 3.
        /// </summary>
        private bool isFirstTravelPoint = true;

        public GameObject pickup;
        public GameObject enemyEasy1;
        public GameObject formationEasy1;

        public GameObject formationMedium1;
        public GameObject enemyMedium1;
        public GameObject formationMedium_1;
        public GameObject enemyMedium_1;

        public CurvySpline splineEasy1;
        public CurvySpline splineEasy2;
        public CurvySpline splineMedium1;
        public CurvySpline splineMedium_1;

        public GameObject enemyHard1;
        public GameObject enemyHard2;
        public GameObject enemyHard3;

        public GameObject formationHard1;
        public GameObject formationHard2;
        public GameObject formationHard3;

        public CurvySpline splineHard1;
        public CurvySpline splineHard2;
        public CurvySpline splineHard3;

        public GameObject rescueBoat;
        public GameObject rescueFormation;
        public CurvySpline rescueSpline;

        /// <summary>
        /// Public flag raised when the spell crate appears in Mission10Start; nothing here lowers
        /// it.
        /// </summary>
        public bool showSpellUI;

        private void Awake()
        {
            instance = this;
        }

        // Use this for initialization
        void Start()
        {
            // Any later Spawner.Init call then returns at once, so the spawner's own waves stay
            // off and tutorial enemies come through DirectSpawn.
            Spawner.instance.InitForTutorial();

            RunManager.instance.StartRun(10);
            RunManager.instance.inTutorial = true;

            // Movement scale stays 0 until Mission3Start sets it to 1, and the crate instruction
            // missions set it back to 0 while their message is up.
            RunManager.instance.playerMovementTimeScale = 0;

            AnalyticsManager.instance.TutorialFunnel(1);
            // Missions 0 to 2 only show a message; each ends when InstructionRead runs while its
            // flag is set.
            Invoke("Mission0Start", instructionMissionDelay);
        }

        // Update is called once per frame
        void Update()
        {

        }

        /// <summary>
        /// Mission3End is called directly on the second arrival, without checking missions[3].
        /// </summary>
        public void TraveledToTravelPoint()
        {
            if(isFirstTravelPoint)
            {
                isFirstTravelPoint = false;
                travelPoint2.SetActive(true);
            }
            else
            {
                Mission3End();
            }
        }

        /// <summary>
        /// Missions 5, 8 and 11 each wait for one pickup after their instruction closes; only the
        /// flag currently raised is ended.
        /// </summary>
        public void CratePickedUp()
        {
            if(missions[5]) { Mission5End(); }
            if(missions[8]) { Mission8End(); }
            if(missions[11]) { Mission11End(); }
        }

        /// <summary>
        /// Only mission 12 reacts, so casts at any other time are ignored.
        /// </summary>
        public void SpellCasted()
        {
            if(missions[12]) { Mission12End(); }
        }

        /// <summary>
        /// Ends mission 16 without checking its flag, so a call at any other point jumps straight
        /// to mission 17.
        /// </summary>
        public void RescueOver()
        {
            Mission16End();
        }
        
        public void InstructionRead()
        {
            CurrentMissionComplete();
        }

        /// <summary>
        /// Flags are checked in ascending order, but each End schedules the next Start by Invoke
        /// instead of calling it. Invoke with delay 0 also defers, so the next flag is still false
        /// during this sweep and one call ends one mission.
        /// </summary>
        public void CurrentMissionComplete()
        {
            if (missions[0]) { Mission0End(); }
            if (missions[1]) { Mission1End(); }
            if (missions[2]) { Mission2End(); }
            if (missions[3]) { Mission3End(); }
            if (missions[4]) { Mission4End(); }
            if (missions[7]) { Mission7End(); }
            if (missions[10]) { Mission10End(); }
            if (missions[13]) { Mission13End(); }
            if (missions[15]) { Mission15End(); }
            if (missions[17]) { Mission17End(); }
        }
            
        public void MissionStart()
        {
        }

        public void MissionComplete()
        {
            instructionIndex++;
        }

        // MISSION STARTS //

        public void Mission0Start()
        {
            missions[0] = true;
            TutorialGUIManager.instance.ShowMessage(instructionMessages[0]);
        }

        public void Mission0End()
        {
            missions[0] = false;
            TutorialGUIManager.instance.CloseMessage();
            // Each string in these Invoke calls must match a method name here; renaming a mission
            // breaks the chain at that step.
            Invoke("Mission1Start", instructionMissionDelay);
        }

        public void Mission1Start()
        {
            missions[1] = true;
            TutorialGUIManager.instance.ShowMessage(instructionMessages[1]);
        }

        public void Mission1End()
        {
            missions[1] = false;
            TutorialGUIManager.instance.CloseMessage();
            Invoke("Mission2Start", instructionMissionDelay);
        }

        public void Mission2Start()
        {
            missions[2] = true;
            TutorialGUIManager.instance.ShowMessage(instructionMessages[2]);
        }

        public void Mission2End()
        {
            missions[2] = false;
            TutorialGUIManager.instance.CloseMessage();
            Invoke("Mission3Start", instructionMissionDelay);
        }

        public void Mission3Start()
        {
            missions[3] = true;
            // Lets the player move for the first time and shows the first travel point; mission 3
            // ends on the second arrival.
            RunManager.instance.playerMovementTimeScale = 1;
            travelPoint1.SetActive(true);
        }
        public void Mission3End()
        {
            missions[3] = false;

            RunManager.instance.playerMovementTimeScale = 0;
            Invoke("Mission4Start", instructionMissionDelay);
        }

        public void Mission4Start()
        {
            missions[4] = true;
            RunManager.instance.playerMovementTimeScale = 0;
            // The crate sits at z -3 and grants only the AssaultGun main gun. InstructionRead ends
            // this mission, and a later CratePickedUp ends mission 5.
            GameObject _crate = Instantiate(pickup, new Vector3(0, 0, -3), Quaternion.identity);
            _crate.GetComponent<PickupPartTutorial>().PartInit(MainGunType.AssaultGun, SideGunType.None, SpellType.None);
            TutorialGUIManager.instance.ShowMessage(instructionMessages[3]);
            AnalyticsManager.instance.TutorialFunnel(2);
        }

        public void Mission4End()
        {
            missions[4] = false;
            RunManager.instance.playerMovementTimeScale = 1;
            TutorialGUIManager.instance.CloseMessage();
            Invoke("Mission5Start", 0);
        }

        public void Mission5Start()
        {
            missions[5] = true;
        }

        public void Mission5End()
        {
            missions[5] = false;
            Invoke("Mission6Start", instructionMissionDelay);
        }

        public void Mission6Start()
        {
            missions[6] = true;
            // Two easy waves on different splines, 3.5 seconds apart; mission 6 then ends on a
            // timer, not on kills.
            Spawner.instance.DirectSpawn(formationEasy1, enemyEasy1, splineEasy1);
            Invoke("Mission6_1", 3.5f);
        }

        public void Mission6_1()
        {
            Spawner.instance.DirectSpawn(formationEasy1, enemyEasy1, splineEasy2);
            Invoke("Mission6End", 5.5f);
        }

        public void Mission6End()
        {
            missions[6] = false;
            Invoke("Mission7Start", instructionMissionDelay);
        }

        public void Mission7Start()
        {
            missions[7] = true;
            RunManager.instance.playerMovementTimeScale = 0;
            // Same pattern as mission 4: the RocketLauncher crate waits with movement stopped,
            // mission 7 ends on InstructionRead, and mission 8 ends on the pickup.
            GameObject _crate = Instantiate(pickup, new Vector3(0, 0, 11), Quaternion.identity);
            _crate.GetComponent<PickupPartTutorial>().PartInit(MainGunType.None, SideGunType.RocketLauncher, SpellType.None);
            TutorialGUIManager.instance.ShowMessage(instructionMessages[4]);
            AnalyticsManager.instance.TutorialFunnel(3);
        }

        public void Mission7End()
        {
            missions[7] = false;
            RunManager.instance.playerMovementTimeScale = 1;
            TutorialGUIManager.instance.CloseMessage();
            Invoke("Mission8Start", 0);
        }

        public void Mission8Start()
        {
            missions[8] = true;
            RunManager.instance.playerMovementTimeScale = 1;
        }

        public void Mission8End()
        {
            missions[8] = false;
            Invoke("Mission9Start", instructionMissionDelay);
        }

        public void Mission9Start()
        {
            missions[9] = true;
            // Two medium waves five seconds apart, followed by a timed end.
            Spawner.instance.DirectSpawn(formationMedium1, enemyMedium1, splineMedium1);
            Invoke("Mission9_1", 5f);
            AnalyticsManager.instance.TutorialFunnel(4);
        }

        public void Mission9_1()
        {
            Spawner.instance.DirectSpawn(formationMedium_1, enemyMedium_1, splineMedium_1);
            Invoke("Mission9End", 5f);
        }

        public void Mission9End()
        {
            missions[9] = false;
            Invoke("Mission10Start", 2f);
        }

        public void Mission10Start()
        {
            missions[10] = true;
            RunManager.instance.playerMovementTimeScale = 0;
            GameObject _crate = Instantiate(pickup, new Vector3(0, 0, 11), Quaternion.identity);
            // After this crate's pickup ends mission 11, mission 12 waits for a SpellCasted call.
            _crate.GetComponent<PickupPartTutorial>().PartInit(MainGunType.None, SideGunType.None, SpellType.EMPBlast);
            showSpellUI = true;
            TutorialGUIManager.instance.ShowMessage(instructionMessages[5]);
        }

        public void Mission10End()
        {
            missions[10] = false;
            RunManager.instance.playerMovementTimeScale = 1;
            TutorialGUIManager.instance.CloseMessage();
            Invoke("Mission11Start", 0);
        }

        public void Mission11Start()
        {
            missions[11] = true;
            RunManager.instance.playerMovementTimeScale = 1;
            AnalyticsManager.instance.TutorialFunnel(5);
        }

        public void Mission11End()
        {
            missions[11] = false;
            Invoke("Mission12Start", 0);
        }

        public void Mission12Start()
        {
            missions[12] = true;
        }

        public void Mission12End()
        {
            missions[12] = false;
            Invoke("Mission13Start", instructionMissionDelay);
        }

        public void Mission13Start()
        {
            missions[13] = true;
            TutorialGUIManager.instance.ShowMessage(instructionMessages[6]);
            AnalyticsManager.instance.TutorialFunnel(6);
        }

        public void Mission13End()
        {
            missions[13] = false;
            TutorialGUIManager.instance.CloseMessage();
            Invoke("Mission14Start", 4);
        }

        public void Mission14Start()
        {
            missions[14] = true;
            // Three hard waves one second apart; mission 15 starts five seconds after the third.
            Spawner.instance.DirectSpawn(formationHard1, enemyHard1, splineHard1);
            Invoke("Mission14_1", 1f);
        }

        public void Mission14_1()
        {
            Spawner.instance.DirectSpawn(formationHard2, enemyHard2, splineHard2);
            Invoke("Mission14_2", 1f);
        }

        public void Mission14_2()
        {
            Spawner.instance.DirectSpawn(formationHard3, enemyHard3, splineHard3);
            Invoke("Mission14End", 1f);
        }

        public void Mission14End()
        {
            missions[14] = false;
            Invoke("Mission15Start", 5f);
        }

        public void Mission15Start()
        {
            missions[15] = true;
            // The rescue boat is spawned as a formation. Mission 16, opened once InstructionRead
            // closes this message, ends only on RescueOver.
            Spawner.instance.DirectSpawn(rescueFormation, rescueBoat, rescueSpline);
            TutorialGUIManager.instance.ShowMessage(instructionMessages[7]);
            AnalyticsManager.instance.TutorialFunnel(7);
        }

        public void Mission15End()
        {
            missions[15] = false;
            TutorialGUIManager.instance.CloseMessage();
            Invoke("Mission16Start", 0);
        }

        public void Mission16Start()
        {
            missions[16] = true;
            AnalyticsManager.instance.TutorialFunnel(8);
        }

        public void Mission16End()
        {
            missions[16] = false;
            Invoke("Mission17Start", 1f);
        }

        public void Mission17Start()
        {
            missions[17] = true;
            TutorialGUIManager.instance.ShowMessage(instructionMessages[8]);
        }

        public void Mission17End()
        {
            missions[17] = false;
            TutorialGUIManager.instance.CloseMessage();
            // The PlayerPrefs key is written before the scene load. LoadScene takes effect in the
            // next frame, so the funnel call after it still runs.
            PlayerPrefs.SetInt("SawTutorial", 1);
            SceneManager.LoadScene("GameScene");
            AnalyticsManager.instance.TutorialFunnel(9);
        }
    }
}
