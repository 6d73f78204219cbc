/*
 * Keeps one persistent achievement handler that links rank score thresholds to platform
 * achievements and coin rewards. TryRankAchievement compares a score with each threshold in
 * rankAchievementScores. For each threshold it exceeds, PostRankAchievement reports that rank as
 * complete through Unity's Social API and passes the matching coin reward to GameManager.
 * ResetAchievement reports zero progress for the ten rank ids, and every report goes through
 * AchivementCallback, which only logs the outcome.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace MELVANIA.Managers
{
    public class AchievementManager : MonoBehaviour
    {
        //general
        public static AchievementManager instance;

        //achievement scores
        public int[] rankAchievementScores;
        /// <summary>
        /// Read with the same index as rankAchievementScores, so it needs an entry for each
        /// threshold; PostRankAchievement only maps indexes 0 to 9.
        /// </summary>
        public int[] rankAchievementCoinReward;

        // Use this for initialization
        void Awake()
        {
            //Singleton setup
            if (instance == null)
            {
                // The first instance survives scene loads and later copies destroy their whole
                // GameObject, so one manager stays and instance keeps pointing at it.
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

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ShowAchievement()
        {
            Social.ShowAchievementsUI();
        }

        //reset achievement manager
        public void ResetAchievement()
        {
            // Progress is a 0 to 100 percentage, so 0f clears each of the ten ranks; the ten calls
            // are independent and each result is only logged.
            Social.ReportProgress("ACHIEVEMENT_ID_RANK_0", 0f, AchivementCallback);
            Social.ReportProgress("ACHIEVEMENT_ID_RANK_1", 0f, AchivementCallback);
            Social.ReportProgress("ACHIEVEMENT_ID_RANK_2", 0f, AchivementCallback);
            Social.ReportProgress("ACHIEVEMENT_ID_RANK_3", 0f, AchivementCallback);
            Social.ReportProgress("ACHIEVEMENT_ID_RANK_4", 0f, AchivementCallback);
            Social.ReportProgress("ACHIEVEMENT_ID_RANK_5", 0f, AchivementCallback);
            Social.ReportProgress("ACHIEVEMENT_ID_RANK_6", 0f, AchivementCallback);
            Social.ReportProgress("ACHIEVEMENT_ID_RANK_7", 0f, AchivementCallback);
            Social.ReportProgress("ACHIEVEMENT_ID_RANK_8", 0f, AchivementCallback);
            Social.ReportProgress("ACHIEVEMENT_ID_RANK_9", 0f, AchivementCallback);
        }

        //callback
        void AchivementCallback(bool success)
        {
            if (success)
            {
                Debug.Log("Achievement Posted");
            }
            else
            {
                Debug.Log("Can't post achievement");
            }
        }

        //check to see if rank achievement can be added
        public void TryRankAchievement(int score)
        {
            // Every threshold is checked on each call and nothing records earlier posts, so a
            // score above threshold i posts rank i and grants its coins again on every call.
            // Example: with thresholds 100 and 500, a score of 300 posts rank 0 only, and a score
            // of exactly 100 posts nothing because the test is strict.
            for (int i = 0; i < rankAchievementScores.Length; i++)
            {
                if (score > rankAchievementScores[i])
                {
                    PostRankAchievement(i);
                }
            }
        }

        //post rank achievement
        void PostRankAchievement(int rankAchNumber)
        {
            string achievementString = string.Empty;
            int coinRewardAmount = 0;

            // Indexes outside 0 to 9 match no case and leave both values at their initial
            // settings.
            switch (rankAchNumber)
            {
                case 0: achievementString = "ACHIEVEMENT_ID_RANK_0"; coinRewardAmount = rankAchievementCoinReward[0];  break;
                case 1: achievementString = "ACHIEVEMENT_ID_RANK_1"; coinRewardAmount = rankAchievementCoinReward[1]; break;
                case 2: achievementString = "ACHIEVEMENT_ID_RANK_2"; coinRewardAmount = rankAchievementCoinReward[2]; break;
                case 3: achievementString = "ACHIEVEMENT_ID_RANK_3"; coinRewardAmount = rankAchievementCoinReward[3]; break;
                case 4: achievementString = "ACHIEVEMENT_ID_RANK_4"; coinRewardAmount = rankAchievementCoinReward[4]; break;
                case 5: achievementString = "ACHIEVEMENT_ID_RANK_5"; coinRewardAmount = rankAchievementCoinReward[5]; break;
                case 6: achievementString = "ACHIEVEMENT_ID_RANK_6"; coinRewardAmount = rankAchievementCoinReward[6]; break;
                case 7: achievementString = "ACHIEVEMENT_ID_RANK_7"; coinRewardAmount = rankAchievementCoinReward[7]; break;
                case 8: achievementString = "ACHIEVEMENT_ID_RANK_8"; coinRewardAmount = rankAchievementCoinReward[8]; break;
                case 9: achievementString = "ACHIEVEMENT_ID_RANK_9"; coinRewardAmount = rankAchievementCoinReward[9]; break;
            }

            // 100f marks the achievement complete; coins are granted right after, without waiting
            // for the callback's result.
            Social.ReportProgress(achievementString, 100f, AchivementCallback);

            //reward coins
            GameManager.instance.GetCoins(coinRewardAmount);
        }
    }
}
