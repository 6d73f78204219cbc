/*
 * Drives the menu and in-run UI by switching whole canvases on and off and forwarding button
 * presses to the singleton managers. Coins, highscore, ship ownership and volumes are read from
 * GameManager.instance, so Init must run after GameManager exists. During a run it relays pause,
 * resume, restart and exit to RunManager, and RunManager.PlayerDeath calls back into
 * ShowDeathScreen or ShowSummaryScreen. Revives and ad rewards arrive through AdsManager
 * callbacks, and the summary screen credits the run's score and coins back to GameManager.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using MELVANIA.SO;
using SmartLocalization;
using MELVANIA.UI;
using System;
using MELVANIA.Misc;
using DarkTonic.MasterAudio;
namespace MELVANIA.Managers
{
    public class MainMenuManager : MonoBehaviour
    {
        #region Variables
        /// <summary>
        /// Assigned in Awake with no duplicate check, so the most recently awakened MainMenuManager
        /// is the one RunManager reaches.
        /// </summary>
        public static MainMenuManager instance;
        //Canvases
        [Header("Canvases")]
        public GameObject mainMenuManagerCanvas;
        public GameObject shopMenuCanvas;
        public GameObject pauseMenuCanvas;
        public GameObject newsCanvas;
        public GameObject wikiCanvas;
        public GameObject inGameMenuCanvas;
        public GameObject inGamePauseCanvas;
        public GameObject mainScreenSettingCanvas;
        public GameObject deathCanvas;
        public GameObject summaryCanvas;
        public GameObject creditsCanvas;
        public GameObject feedbackCanvas;

        public SettingsManager settingsManager;
        public DockyardManager dockyardManager;
        public ShopManager shopManager;
        object pauseMenuExit;
        #region Main Menu
        //Main Menu
        [Header("Ship Scroll")]
        public Scrollbar shipScrollbar;
        public Text coinsText;
        public Text highscoreText;
        public GameObject buyShip1;
        public GameObject buyShip2;
        public GameObject buyShip3;
        public GameObject buyShip4;
        public GameObject buyShip5;
        public GameObject buyShip6;
        public GameObject buyShip7;
        public GameObject buyShip8;
        public GameObject buyShip9;
        public Text summaryScore;
        public Text summaryCoins;
        public Text summaryEnemyKilled;
        public Text summaryBossesKilled;
        public Text summaryHumansRescued;
        public Text googleConnectText;
        public GameObject periodicAdButton;
        #endregion
        #region Credits
        #endregion
        #region Feedback
        /// <summary>
        /// Holds the last text passed to TakeFeedback. It stays null until TakeFeedback is first
        /// called, and SendFeedback sends whatever is stored here.
        /// </summary>
        private string feedbackString;
        #endregion
        #region Settings
        public Scrollbar soundScrollbar;
        public Scrollbar musicScrollbar;
        public Scrollbar pauseSoundScrollbar;
        public Scrollbar pauseMusicScrollbar;
        #endregion

        #endregion
        #region Monobehavior
        void Awake()
        {
            instance = this;
        }

        void Start()
        {

        }
        #endregion
        #region Initializations
        /// <summary>
        /// Refreshes every main menu display from saved state. Most steps read
        /// GameManager.instance, so calling this before GameManager exists throws a
        /// NullReferenceException.
        /// </summary>
        public void Init()
        {
            UpdateShip();
            UpdateCoin();
            UpdateHighscore();
            CheckGoogleConnectionStatus();
            CheckPeriodicAd();
            InitVolumes();
        }
        #endregion
        #region UI Functions

        public void UpdateShip()
        { 
			// A ship's buy button is hidden only when its availability flag is exactly 1. Any
			// other value, such as 0 or 2, shows the button. The nine checks are identical apart
			// from the ship number.
			if(GameManager.instance.ship1Available==1)
				buyShip1.SetActive(false);
			else
                buyShip1.SetActive(true);
			if(GameManager.instance.ship2Available==1)
                buyShip2.SetActive(false);
			else
                buyShip2.SetActive(true);
			if(GameManager.instance.ship3Available==1)
                buyShip3.SetActive(false);
			else
                buyShip3.SetActive(true);
			if(GameManager.instance.ship4Available==1)
                buyShip4.SetActive(false);
			else
                buyShip4.SetActive(true);
			if(GameManager.instance.ship5Available==1)
                buyShip5.SetActive(false);
			else
                buyShip5.SetActive(true);
			if(GameManager.instance.ship6Available==1)
                buyShip6.SetActive(false);
			else
                buyShip6.SetActive(true);
			if(GameManager.instance.ship7Available==1)
                buyShip7.SetActive(false);
			else
                buyShip7.SetActive(true);
			if(GameManager.instance.ship8Available==1)
                buyShip8.SetActive(false);
			else
                buyShip8.SetActive(true);
			if(GameManager.instance.ship9Available==1)
                buyShip9.SetActive(false);
			else
                buyShip9.SetActive(true);
         }

        public void UpdateCoin()
        {
            coinsText.text = GameManager.instance.coins.ToString();
        }

        public void UpdateHighscore()
        {
            highscoreText.text = GameManager.instance.highscore.ToString();
        }

        public void OpenSettingsMenu()
        {
            mainScreenSettingCanvas.SetActive(true);
        }

        public void CloseSettingsMenu()
        {
            mainScreenSettingCanvas.SetActive(false);
        }

        public void OpenShopMenu()
        {
            shopMenuCanvas.SetActive(true);
        }

        public void CloseShopMenu()
        {
            shopMenuCanvas.SetActive(false);
        }

        public void OpenWikiMenu()
        {
            wikiCanvas.SetActive(true);
        }

        public void CloseWikiMenu()
        {
            wikiCanvas.SetActive(false);
        }

        public void OpenNewsMenu()
        {
            newsCanvas.SetActive(true);
        }

        public void CloseNewsMenu()
        {
            newsCanvas.SetActive(false);
        }

        public void OpenCreditsMenu()
        {
            creditsCanvas.SetActive(true);
        }

        public void CloseCreditsMenu()
        {
            creditsCanvas.SetActive(false);
        }

        /// <summary>
        /// Only swaps canvases; it does not call RunManager.
        /// </summary>
        public void StartRun()
        {
            mainMenuManagerCanvas.SetActive(false);
            inGameMenuCanvas.SetActive(true);
        }

        /// <summary>
        /// The canvases are swapped first, and then RunManager.PauseRun zeroes the time scales and
        /// sets the water to its paused speeds.
        /// </summary>
        public void PauseGame()
        {
            pauseMenuCanvas.SetActive(true);
            inGameMenuCanvas.SetActive(false);
            RunManager.instance.PauseRun();
        }

        public void ResumeRun()
        {
            pauseMenuCanvas.SetActive(false);
            inGameMenuCanvas.SetActive(true);
            RunManager.instance.ResumeRun();
        }

        /// <summary>
        /// RunManager.RestartRun resets the flags, time scales and score, and then GameScene is
        /// reloaded. LoadScene completes at the end of the frame, after these resets have run.
        /// </summary>
        public void RestartRun()
        {
            pauseMenuCanvas.SetActive(false);
            inGameMenuCanvas.SetActive(true);
            
            RunManager.instance.RestartRun();
            SceneManager.LoadScene ("GameScene");
        }

        /// <summary>
        /// Reached from the pause menu, where PauseGame has already hidden the in-game canvas.
        /// RunManager.ExitRun clears inRun and zeroes the score.
        /// </summary>
        public void ExitRun()
        {
            pauseMenuCanvas.SetActive(false);
            mainMenuManagerCanvas.SetActive(true);
            RunManager.instance.ExitRun();
        }

        public void ShowDeathScreen()
        {
            inGameMenuCanvas.SetActive(false);
            deathCanvas.SetActive(true);
        }

        public void HideDeathScreen()
        {
            deathCanvas.SetActive(false);
            inGameMenuCanvas.SetActive(true);
        }

        /// <summary>
        /// Reached from RunManager.PlayerDeath when no revive is left. UpdateSummaryScreen also
        /// credits the run's results, so the results are credited again on every call.
        /// </summary>
        public void ShowSummaryScreen()
        {
            inGameMenuCanvas.SetActive(false);
            summaryCanvas.SetActive(true);
            UpdateSummaryScreen();
        }
        /// <summary>
        /// Leaving the summary reloads GameScene instead of switching canvases.
        /// </summary>
        public void HideSummaryScreen()
        {
            SceneManager.LoadScene("GameScene");
        }

        /// <summary>
        /// Moves from the death screen straight to the summary. Unlike ShowSummaryScreen, it hides
        /// deathCanvas instead of inGameMenuCanvas.
        /// </summary>
        public void ShowDirectSummary()
        {
            deathCanvas.SetActive(false);
            summaryCanvas.SetActive(true);
            UpdateSummaryScreen();
        }
        /// <summary>
        /// Score and coins count up through NumberToTextScroller, while the three counters are
        /// written directly. The run's score goes to GameManager.GetHighscore and coinsCollected
        /// goes to GameManager.GetCoins. Analytics then records funnel step 3 and the stage the
        /// Spawner reached.
        /// </summary>
        public void UpdateSummaryScreen()
        {
            summaryScore.GetComponent<NumberToTextScroller>().Init(ScoreManager.instance.CurrentScore,1f);
            summaryCoins.GetComponent<NumberToTextScroller>().Init(ScoreManager.instance.coinsCollected,1f);
            summaryEnemyKilled.text = ScoreManager.instance.enemiesKilled.ToString();
            summaryBossesKilled.text = ScoreManager.instance.bossesKilled.ToString();
            summaryHumansRescued.text = ScoreManager.instance.humansRescued.ToString();
            GameManager.instance.GetHighscore(ScoreManager.instance.CurrentScore);
            GameManager.instance.GetCoins(ScoreManager.instance.coinsCollected);
            AnalyticsManager.instance.GameFlowFunnel(3);
            AnalyticsManager.instance.RunEnd(Spawner.instance.CurrentStage);
        }

        /// <summary>
        /// The analytics flags are set as soon as the ad is requested, whether or not it finishes.
        /// The revive itself waits for DeathAdCallback.
        /// </summary>
        public void WatchAd()
        {
            AdsManager.instance.ShowDeathAd(DeathAdCallback);
            AnalyticsManager.instance.hasClickedAdInRun=true;
            AnalyticsManager.instance.hasClickedContinueInRun=true;
        }

        /// <summary>
        /// Runs when AdsManager reports the death ad done. It reopens the in-game canvas and asks
        /// RunManager to revive the player and restore the time scales.
        /// </summary>
        private void DeathAdCallback()
        {
            HideDeathScreen();
            PlayerRevived();
        }

		/// <summary>
		/// A revive costs 10 coins, passed as -10 to the same GetCoins call that grants rewards.
		/// With 9 or fewer coins nothing happens at all. With exactly 10 coins the player revives
		/// and is left with 0.
		/// </summary>
		public void PayCoinToRevive()
		{
			if (GameManager.instance.coins>=10)
			{
				GameManager.instance.GetCoins(-10);
                HideDeathScreen();
                PlayerRevived();
                AnalyticsManager.instance.hasClickedContinueInRun=true;
			}
		}

        public void PlayerRevived()
        {
            RunManager.instance.PlayerRevived();
        }

        /// <summary>
        /// The right arrow always selects "hi-IN" and the left arrow always selects "en", whatever
        /// the current language is.
        /// </summary>
        public void ChangeLanguageRight()
        { 
            LanguageManager.Instance.ChangeLanguage("hi-IN");
        }

        public void ChangeLanuageLeft()
        {
			LanguageManager.Instance.ChangeLanguage("en");
        }

        /// <summary>
        /// Each press moves the scroll by one handle size: with size 0.25 and value 0.5, Right
        /// gives 0.75. Unity's Scrollbar clamps its value to 0..1, so a press at either end has no
        /// effect.
        /// </summary>
        public void RightShip()
        {
            shipScrollbar.value += shipScrollbar.size;
        }

        public void LeftShip()
        {
            shipScrollbar.value -= shipScrollbar.size;
        }

        public void BattleOrBuy(int shipIndex)
        {
            GameManager.instance.BattleOrBuy(shipIndex);
        }

        /// <summary>
        /// The label names the action the button will take: "Disconnect" while signed in, "Connect"
        /// otherwise. If SocialManager.instance is null, the label is left unchanged.
        /// </summary>
        public void CheckGoogleConnectionStatus()
        {
            if(SocialManager.instance!=null)
			{
				if (SocialManager.instance.CheckGoogleSignInStatus())
				{
					googleConnectText.text = "Disconnect";
				}
				else
				{
					googleConnectText.text = "Connect";
				}
			}
        }

        /// <summary>
        /// Sign-in finishes inside the Authenticate callback, so the label refresh right after
        /// SignIn reads the status at that moment, before the callback has run.
        /// </summary>
        public void GoogleSignInOrOut()
        {
            if (SocialManager.instance.CheckGoogleSignInStatus())
            {
                //sign out
                SocialManager.instance.SignOut();
            }
            else
            {
                SocialManager.instance.SignIn();
            }
            CheckGoogleConnectionStatus();
        }

        public void ShowLeaderboard()
        {
            SocialManager.instance.ShowLeaderboard();
        }

        public void ShowAchievement()
        {
            AchievementManager.instance.ShowAchievement();
        }

        public void ResetProgress()
        {
            GameManager.instance.ResetProgress();
        }

        /// <summary>
        /// The stored time is written with DateTime.Now.ToString and read back with DateTime.Parse,
        /// both using the current culture. On first launch the button shows and the clock starts.
        /// Later, if timePeriodForRewardAd is 60 and the stored time is 90 minutes old, 90 &gt; 60,
        /// so the button shows and the stored time resets to now. The stored time resets when the
        /// button appears, not when the reward is claimed. This method never hides the button; only
        /// PeriodicAdCallback does.
        /// </summary>
        public void CheckPeriodicAd()
        {
            string lastreward = PlayerPrefs.GetString("LastPeriodicReward",string.Empty);
            if (lastreward == string.Empty)
            {
                //active button
                periodicAdButton.SetActive(true);
                PlayerPrefs.SetString("LastPeriodicReward",System.DateTime.Now.ToString());
            }
            else
            {
                DateTime last = System.DateTime.Parse(lastreward);
                if((System.DateTime.Now - last).TotalMinutes > GameManager.instance.timePeriodForRewardAd)
                {
                    //activate button
                    periodicAdButton.SetActive(true);
                    PlayerPrefs.SetString("LastPeriodicReward",System.DateTime.Now.ToString());
                }
            }
        }

        public void PeriodicAd()
        {
            AdsManager.instance.ShowPeriodicAd(PeriodicAdCallback);
        }

        /// <summary>
        /// The button is hidden only after the ad reports completion, and then GameManager grants
        /// the reward.
        /// </summary>
        private void PeriodicAdCallback()
        {
            periodicAdButton.SetActive(false);
            GameManager.instance.GetPeriodicAdReward();
        }

        public void ShopAd()
        {
			AdsManager.instance.ShowAd(ShopAdCallback);
        }

        /// <summary>
        /// Grants a fixed 1000 coins through GetCoins once the shop ad reports completion.
        /// </summary>
        private void ShopAdCallback()
        {
            GameManager.instance.GetCoins(1000);
        }

        /// <summary>
        /// The index is passed to IAPManager unchanged. When IAPManager.instance is null, the press
        /// does nothing.
        /// </summary>
        public void IAP(int index)
        {
            //Buy Product from Iap Store
			if(IAPManager.instance!=null)
			{
				IAPManager.instance.BuyProduct(index);
			}
        }

        public void OpenFeedbackMenu()
        {
            feedbackCanvas.SetActive(true);
        }

        public void TakeFeedback(string s)
        {
            feedbackString = s;
        }

        /// <summary>
        /// Closes the menu after sending. feedbackString is not cleared, so a second send repeats
        /// the last text.
        /// </summary>
        public void SendFeedback()
        {
            AnalyticsManager.instance.SendFeedback(feedbackString);
            CloseFeedbackMenu();
        }

        public void CloseFeedbackMenu()
        {
            feedbackCanvas.SetActive(false);
        }

        /// <summary>
        /// The main-screen and pause sliders are loaded from the same two GameManager volumes, so
        /// both pairs start out matching.
        /// </summary>
        public void InitVolumes()
        {
            soundScrollbar.value = GameManager.instance.soundVolume;
            musicScrollbar.value = GameManager.instance.musicVolume;
            pauseSoundScrollbar.value = GameManager.instance.soundVolume;
            pauseMusicScrollbar.value = GameManager.instance.musicVolume;
        }

        /// <summary>
        /// Forwards the slider value to GameManager.SetSoundScrollbar. InitVolumes later reads the
        /// stored value back from GameManager.soundVolume.
        /// </summary>
        public void GetSoundScrollbar(float f)
        {
            GameManager.instance.SetSoundScrollbar(f);
        }

        public void GetMusicScrollbar(float f)
        {
            GameManager.instance.SetMusicScrollbar(f);
        }

        #endregion
        #region Helpers
        
        #endregion
    }
}
