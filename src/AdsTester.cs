/*
 * Shows Unity Ads video placements and turns their outcomes into a coin count kept in this
 * component and shown on screen. ShowAds and ShowRewardedAd play the "rewardedVideo" placement,
 * and ShowNormalAd plays "video". Each hands the ad system a callback that runs when the ad ends.
 * The two callbacks write the outcome into status and add coins, so the count lives only here and
 * starts from the inspector value.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using MELVANIA.Misc;

public class AdsTester : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so the most recently awakened AdsTester is the one reachable through this
    /// field.
    /// </summary>
    public static AdsTester instance;
    public Text status;
    public Text coinsText;

    public int coins;

    private void Awake()
    {
        instance = this;
    }

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void UpdateCoins()
    {
        coinsText.text = "Coins : " + coins.ToString();
    }

    /// <summary>
    /// Checks the default placement first, then ShowRewardedAd checks "rewardedVideo" again; if
    /// only the default is ready, the not-ready message is shown.
    /// </summary>
    public void ShowAds()
    {
        if (Advertisement.IsReady())
        {
            ShowRewardedAd();
        }
    }

    public void ShowRewardedAd()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show("rewardedVideo", options);
        }
        else
        {
            status.text = string.Format("Ads not ready for placement '{0}'", "rewardedVideo");
        }
    }

    public void ShowNormalAd()
    {
        if (Advertisement.IsReady("video"))
        {
            var options = new ShowOptions { resultCallback = NormalHandleShowResult };
            Advertisement.Show("video", options);
        }
        else
        {
            status.text = string.Format("Ads not ready for placement '{0}'", "video");
        }
    }

    /// <summary>
    /// Outcome of the "video" placement: a finished view pays 10 coins and a skipped view still
    /// pays 5, so from 0 one full view and one skip give 15.
    /// </summary>
    void NormalHandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                status.text = "The ad was successfully shown.";
                coins += 10;
                coinsText.text = "Coins : " + coins.ToString();
                break;
            case ShowResult.Skipped:
                status.text = "The ad was skipped before reaching the end.";
                coins += 5;
                coinsText.text = "Coins : " + coins.ToString();
                break;
            case ShowResult.Failed:
                status.text = "The ad failed to be shown.";
                break;
        }
    }

    /// <summary>
    /// Outcome of the "rewardedVideo" placement: only a finished view pays, 10 coins; a skip or
    /// failure only updates status.
    /// </summary>
    void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                status.text = "The ad was successfully shown.";
                coins += 10;
                coinsText.text = "Coins : " + coins.ToString();
                break;
            case ShowResult.Skipped:
                status.text = "The ad was skipped before reaching the end.";
                break;
            case ShowResult.Failed:
                status.text = "The ad failed to be shown.";
                break;
        }
    }

}
