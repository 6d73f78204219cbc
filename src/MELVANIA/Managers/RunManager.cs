/*
 * Owns the state of a single run: the inRun, paused and revive flags, the per-category time-scale
 * factors and the water scrolling. StartRun resets this state, spawns the player and initializes
 * the GUI, spawner, drops and score singletons. Pause and resume zero or restore the scales
 * together with the water. Player death is routed here; it either offers one revive through
 * MainMenuManager or shows the summary, and in both cases it pauses.
 */
using UnityEngine;
using MELVANIA.SO;
using MELVANIA.Player;
using MELVANIA.Enemy;
using MELVANIA.Misc;
using MELVANIA.UI;
using DarkTonic.MasterAudio;
namespace MELVANIA.Managers
{
	public class RunManager : MonoBehaviour
	{
		#region Variables
		public static RunManager instance;
		public MasterSO masterSO;
		/// <summary>
		/// Each category has its own multiplier. SetAllScalesTo0 and SetAllScalesTo1 write every
		/// one except playerMovementTimeScale, which keeps its Inspector value. The EMP and
		/// bullet-time methods change only the three enemy scales.
		/// </summary>
		public float enemyMovementTimeScale;
		public float enemyGunTimeScale;
		public float enemyBulletTimeScale;
		public float playerMovementTimeScale;
		public float playerGunTimeScale;
		public float playerBulletTimeScale;
		public float playerDroneMovementTimeScale;
		public float pickupMovementTimeScale;
		public float cloudMovementTimeScale;
		public float rescueTimeScale;
		public bool inRun;
		public bool inTutorial;
		/// <summary>
		/// Starts true, so nothing counts as running before StartRun. ScoreManager reads this flag
		/// to stop its timers and distance points.
		/// </summary>
		public bool paused = true;
		public PlayerController playerController;
		/// <summary>
		/// Allows one revive per run. It is cleared on the first death and set again by Init and
		/// RestartRun.
		/// </summary>
		private bool canRevive = true;
		public int shipIndex;
		public Renderer waterRenderer;
		public Renderer waterBaseRenderer;
		public float waterPausedScrollSpeed;
		public float waterUnpausedScrollSpeed;
		public float waterBasePausedScrollSpeed;
		public float waterBaseUnpausedScrollSpeed;
		public GameObject wake;
		#endregion
		#region Monobehavior
		void Awake()
		{
			instance = this;
		}

		void Start ()
		{
			
		}
		#endregion
		#region Initializations
		public void StartRun (int shipIndex)
		{
			Init(shipIndex);
            if(AnalyticsManager.instance!=null)
                AnalyticsManager.instance.RunStart(shipIndex);
				
		}

		/// <summary>
		/// The run flags are set before any singleton is initialized. ScoreManager.Init zeroes the
		/// per-run counters, and the music switches to the "Game" playlist last.
		/// </summary>
		private void Init (int shipIndex)
		{
			inRun = true;
			paused = false;
			canRevive = true;
			GameGUIManager.instance.Init();
			SpawnPlayer(shipIndex);
			InitializeSpawner();
			SetAllScalesTo1();
			UnpauseWater();
			Spawner.instance.Init();
			DropsManager.instance.Init(masterSO.dropDataSO);
			ScoreManager.instance.Init();
			MasterAudio.OnlyPlaylistController.ChangePlaylist("Game", true);
		}

		void Update()
		{

		}

		/// <summary>
		/// Entry 0 of shipDatas is always passed alongside the selected entry. A shipIndex outside
		/// shipDatas throws before the player is set up.
		/// </summary>
		public void SpawnPlayer(int shipIndex)
		{
			//specific ship
			playerController.Init(masterSO.ships.shipDatas[0],masterSO.ships.shipDatas[shipIndex],masterSO.guns,masterSO.spellDatas);
		}

		public void InitializeSpawner()
		{
		}
		#endregion
		#region Run Manager
		public void PauseRun()
		{
			paused = true;
			SetAllScalesTo0();
			PauseWater();


		}

		public void ResumeRun()
		{
			paused = false;
			SetAllScalesTo1();
			UnpauseWater();
		}

		/// <summary>
		/// This method does not reload the scene; MainMenuManager.RestartRun loads GameScene after
		/// it returns. ScoreManager.EndRun zeroes the score but keeps the kill, rescue and coin
		/// counters.
		/// </summary>
		public void RestartRun()
		{
			//reset stuff
			playerController.Restart();
			inRun = true;
			paused = false;
			canRevive = true;
			SetAllScalesTo1();
			UnpauseWater();
			ScoreManager.instance.EndRun();
		}

		public void ExitRun()
		{
			//reset stuff
			inRun = false;
			paused = true;
			ScoreManager.instance.EndRun();
		}


    private void SetAllScalesTo1()
    {
		playerGunTimeScale = 1;
		playerBulletTimeScale = 1;
		pickupMovementTimeScale = 1;
		cloudMovementTimeScale = 1;
		enemyBulletTimeScale = 1;
		playerDroneMovementTimeScale = 1;
		rescueTimeScale = 1;
		enemyMovementTimeScale = 1;
		enemyGunTimeScale = 1;
    }

    private void SetAllScalesTo0()
    {
    	playerGunTimeScale = 0;
		playerBulletTimeScale = 0;
		pickupMovementTimeScale = 0;
		cloudMovementTimeScale = 0;
		rescueTimeScale = 0;
		enemyBulletTimeScale = 0;
		playerDroneMovementTimeScale = 0;

		enemyMovementTimeScale = 0;
		enemyGunTimeScale = 0;
    }

        public void StartEmpFree()
        {
			enemyMovementTimeScale = 0;
			enemyGunTimeScale = 0;
			enemyBulletTimeScale = 0;
        }

        /// <summary>
        /// Ending EMP or bullet time sets the enemy scales to 1 rather than restoring their earlier
        /// values.
        /// </summary>
        public void EndEmpFreeze()
        {
			enemyMovementTimeScale = 1;
			enemyGunTimeScale = 1;
			enemyBulletTimeScale = 1;

        }

        /// <summary>
        /// slowFactor is applied as-is to all three enemy scales. A value of 0.5 runs enemies at
        /// half rate, and 0 freezes them the same way StartEmpFree does.
        /// </summary>
        public void StartBulletTime(float slowFactor)
		{
			//temporarily slow down enemy time
			enemyMovementTimeScale = slowFactor;
			enemyGunTimeScale = slowFactor;
			enemyBulletTimeScale = slowFactor;
        }

        public void EndBulletTime()
        {
            enemyMovementTimeScale = 1;
			enemyGunTimeScale = 1;
			enemyBulletTimeScale = 1;
        }

        /// <summary>
        /// Sets the base scroller's OceanScroller.speed and the surface shader's _UPanSpeed to
        /// their own paused values, and hides the wake.
        /// </summary>
        private void PauseWater()
        {
            waterBaseRenderer.GetComponent<OceanScroller>().speed = waterBasePausedScrollSpeed ;
			waterRenderer.material.SetFloat("_UPanSpeed", waterPausedScrollSpeed);
            wake.SetActive(false);


        }

        private void UnpauseWater()
        {
                        waterBaseRenderer.GetComponent<OceanScroller>().speed = waterBaseUnpausedScrollSpeed;
			waterRenderer.material.SetFloat("_UPanSpeed", waterUnpausedScrollSpeed);
			wake.SetActive(true);
		}
        #endregion
        #region Helpers

		/// <summary>
		/// A death while a revive remains and the game is not paused shows the death screen. Any
		/// other death, including a second one, shows the summary. In both cases the run pauses, so
		/// the time scales stay 0 until a revive calls ResumeRun.
		/// </summary>
		public void PlayerDeath()
		{
			if(canRevive && (!paused))
			{
				MainMenuManager.instance.ShowDeathScreen();
				canRevive = false;
			}
			else
			{
				MainMenuManager.instance.ShowSummaryScreen();
			}
			PauseRun();
		}

		/// <summary>
		/// Called from MainMenuManager after an ad or a coin payment. It restores the player and
		/// resumes without resetting canRevive, so the next death goes to the summary.
		/// </summary>
		public void PlayerRevived()
		{
			playerController.Revive();
			ResumeRun();
		}
		#endregion
     }
 }
