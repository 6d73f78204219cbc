/*
 * Shows Unity rewarded video ads and runs a caller-supplied reward action when a viewing finishes.
 * ShowAd, ShowDeathAd and ShowPeriodicAd each store the action in currentRewardAdCallback and
 * start the same placement. HandleShowResult later invokes the stored action, so a newer request
 * replaces any action still waiting. Failures and unavailability are written to the public status
 * string rather than returned to the caller.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.Events;

namespace MELVANIA.Managers
{
    public class AdsManager : MonoBehaviour
    {
        //singleton instance
        public static AdsManager instance;

        //the ad status
        public string status;
        public int coins;
        /// <summary>
        /// Passed to Advertisement.Initialize in Start, so it must be set before Start runs.
        /// </summary>
        public string gameID;

        //current ad to show
        UnityAction currentRewardAdCallback;

        //awake
        private void Awake()
        {
            //Singleton setup
            if(instance == null)
            {
                // The first instance persists across scenes and duplicates destroy their
                // GameObject.
                DontDestroyOnLoad(gameObject);
                instance = this;
            }
            else if(instance != this)
            {
                Destroy(gameObject);
            }
        }

        // Use this for initialization
        void Start()
        {
            Advertisement.Initialize(gameID);
        }

        public void ShowAd(UnityAction rewardCallback)
        {
            currentRewardAdCallback = rewardCallback;
            ShowRewardedAd();
        }

        //backwards compatible purposes
        public void GiveReward()
        {
        }

        //Player Death Options Screen
        public void ShowDeathAd(UnityAction rewardCallback)
        {
            currentRewardAdCallback = rewardCallback;
            ShowRewardedAd();
        }

        //periodic ad screen
        public void ShowPeriodicAd(UnityAction rewardCallback)
        {
            currentRewardAdCallback = rewardCallback;
            ShowRewardedAd();
        }

        // Shows a rewarded ad if the Ad is ready
        void ShowRewardedAd()
        {
            string placementId = "rewardedVideo";
            // When the placement is not ready the method returns without showing anything, so the
            // stored reward action is never called.
            if (!Advertisement.IsReady("rewardedVideo"))
            {
                status = string.Format("Ads not ready for placement '{0}'", placementId);
                return;

            }
            Debug.Log("Ads not ready");
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }

        //Handles the result of the ad play
        void HandleShowResult(ShowResult result)
        {
            // Only Finished invokes the reward; Skipped matches no case and has no effect, and
            // Failed only updates status.
            switch (result)
            {
                case ShowResult.Finished:
                    //give the reward
                    currentRewardAdCallback();

                    break;
                case ShowResult.Failed:
                    status = "The ad failed to be shown.";
                    break;
            }
        }

    }
}
