/*
 * Keeps the score and the run statistics. Each frame it adds distance points while the run is
 * unpaused and expires the kill streak. Kills and coins add points multiplied by the current
 * streak. Every change is pushed to GameGUIManager, and MainMenuManager reads the totals for the
 * summary screen.
 */
using UnityEngine;

namespace MELVANIA.Managers
{
    public class ScoreManager : MonoBehaviour
    {
		#region Variables
		public static ScoreManager instance;
		public int distanceRate;
		public int coinsRate;
		public int rescueRate;
		public int pickupRate;
		public int timeRate;
		public int enemyKillRate;
		public int bossKillRate;
		private int currentScore;
		private float currentScoreTimeFactor;
		public float killStreakTime;
		private float killStreakTimer;
		/// <summary>
		/// Multiplier for kill and coin points. DecreaseKillStreak and the timeout keep it at 1 or
		/// above, and 1 means no active streak.
		/// </summary>
		private int killStreak = 1;

		public int CurrentScore { get { return currentScore; } }
		public int enemiesKilled;
		public int bossesKilled;
		public int humansRescued;
		public int coinsCollected;

		#endregion
        #region Monobehavior
        void Awake()
        {
            instance = this;
        }
        #endregion
        #region Initializations
		public void Init()
		{
			currentScore = 0;
			enemiesKilled = 0;
			bossesKilled = 0;
			humansRescued = 0;
			coinsCollected = 0;

        }
		#endregion
		#region Runs
		/// <summary>
		/// The streak timer advances only while the run is unpaused and the streak is above 1. Once
		/// it passes killStreakTime, the streak drops to 1, and the next frame's else branch zeroes
		/// the timer.
		/// </summary>
		void Update()
		{
			//Kill Streak Logic
			if (killStreak != 1)
			{
				if (!RunManager.instance.paused)
					killStreakTimer += Time.deltaTime;
				if (killStreakTimer > killStreakTime)
				{
					killStreak = 1;
					GameGUIManager.instance.UpdateKillStreak(killStreak);
				}
			}
			else
			{
				killStreakTimer = 0;

			}

			if ((!RunManager.instance.paused))
			{
				// The factor grows by distanceRate per second and pays out once it exceeds
				// distanceRate. With distanceRate 10, 10 points arrive after just over one second.
				// A distanceRate of 0 never pays out.
				currentScoreTimeFactor += distanceRate * Time.deltaTime;
				if (currentScoreTimeFactor > distanceRate)
				{
					currentScore += distanceRate;
					GameGUIManager.instance.UpdateScoreGUI(currentScore,false);
					currentScoreTimeFactor = 0;
				}
			}
			// Sends the fraction of streak time left: 1 right after a kill, and 0.5 halfway
			// through killStreakTime.
			GameGUIManager.instance.UpdateStreakTimer((1-(killStreakTimer /killStreakTime)));
		}

		/// <summary>
		/// Zeroes only the score; the counters keep their values until Init runs.
		/// </summary>
		public void EndRun()
		{
			currentScore = 0;
			GameGUIManager.instance.UpdateScoreGUI(currentScore,true);
        }

		public void UpdateScore ()
		{

		}

		/// <summary>
		/// Points use the streak value before it increments. With enemyKillRate 100, a first kill
		/// adds 100 and a second kill within killStreakTime adds 200.
		/// </summary>
		public void EnemyDeath ()
        {
			enemiesKilled++;
			currentScore += (enemyKillRate * killStreak);
			killStreak++;
			killStreakTimer = 0;
			GameGUIManager.instance.UpdateScoreGUI(currentScore,true);
			GameGUIManager.instance.UpdateKillStreak(killStreak);
        }

       public void KillStreakEnded()
		{
			killStreak = 1;
			killStreakTimer = 0;
			GameGUIManager.instance.UpdateKillStreak(killStreak);

        }

        public void IncreaseKillStreak()
        {
			killStreak++;
			killStreakTimer=0;
			GameGUIManager.instance.UpdateKillStreak(killStreak);

        }

        public void DecreaseKillStreak()
        {
			killStreak--;
			killStreakTimer=0;
			if(killStreak<1)
				killStreak=1;
			GameGUIManager.instance.UpdateKillStreak(killStreak);
        }
        #endregion

        #region Helpers

        /// <summary>
        /// Pickup handling
        /// </summary>
        public void CoinPicked(int value)
		{
			// Each pickup adds its value to coinsCollected, while score uses coinsRate times the
			// current streak.
			coinsCollected += value;
			currentScore += (coinsRate * killStreak);
			GameGUIManager.instance.UpdateScoreGUI(currentScore,true);
        }

        public void HumanRescued()
        {
			humansRescued++;
        }
        #endregion
    }
}
