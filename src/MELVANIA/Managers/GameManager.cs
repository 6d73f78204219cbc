/*
 * Holds the main menu's saved progress: coins, high score, which of nine ships are owned, and the
 * volume settings, each kept in PlayerPrefs under fixed keys. Start calls Init, which loads
 * everything and then starts the menu. BattleOrBuy sends a ship button either to a run or to a
 * purchase. Coin and high score changes are saved at once and pushed to the menu, analytics,
 * leaderboard and achievement managers.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

namespace MELVANIA.Managers
{
	public class GameManager : MonoBehaviour
	{
		public static GameManager instance;

		// Save file data //

		public int coins;
		public int highscore;

		/// <summary>
		/// 1 means owned; any other value counts as not owned in CheckBattleOrBuy.
		/// </summary>
		public int ship1Available;
		public int ship2Available;
		public int ship3Available;
		public int ship4Available;
		public int ship5Available;
		public int ship6Available;
		public int ship7Available;
		public int ship8Available;
		public int ship9Available;

		// Prices //

		public int ship1Cost;
		public int ship2Cost;
		public int ship3Cost;
		public int ship4Cost;
		public int ship5Cost;
		public int ship6Cost;
		public int ship7Cost;
		public int ship8Cost;
		public int ship9Cost;

		public int periodicAdRewardCoinCount;
		public int timePeriodForRewardAd;

		public float soundVolume;
		public float musicVolume;


		// Singleton setup

		private void Awake()
		{
			instance = this;
		}

		private void Start()
		{
			Init();
		}

		public void Init()
		{
			// All prefs are loaded into the fields before MainMenuManager.instance.Init is called.
			FetchShipData();
			FetchCoinsData();
			FetchHighscore();
			InitSettings();

			MainMenuManager.instance.Init();

			if (AnalyticsManager.instance != null)
			{
				AnalyticsManager.instance.GameFlowFunnel(1);
			}
		}

		private void Update()
		{

		}

		public void BattleOrBuy(int shipIndex)
		{
			// Only indexes 1 to 9 do anything; any other value falls to default and is ignored.
			switch (shipIndex)
			{
				case 1:
					CheckBattleOrBuy(ref ship1Available, ship1Cost, shipIndex);
					break;
				case 2:
					CheckBattleOrBuy(ref ship2Available, ship2Cost, shipIndex);
					break;
				case 3:
					CheckBattleOrBuy(ref ship3Available, ship3Cost, shipIndex);
					break;
				case 4:
					CheckBattleOrBuy(ref ship4Available, ship4Cost, shipIndex);
					break;
				case 5:
					CheckBattleOrBuy(ref ship5Available, ship5Cost, shipIndex);
					break;
				case 6:
					CheckBattleOrBuy(ref ship6Available, ship6Cost, shipIndex);
					break;
				case 7:
					CheckBattleOrBuy(ref ship7Available, ship7Cost, shipIndex);
					break;
				case 8:
					CheckBattleOrBuy(ref ship8Available, ship8Cost, shipIndex);
					break;
				case 9:
					CheckBattleOrBuy(ref ship9Available, ship9Cost, shipIndex);
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// ref lets a purchase write straight into the matching shipNAvailable field. An owned ship
		/// starts a run. Otherwise the ship is bought when coins cover the cost: 500 coins and a
		/// cost of 300 leave 200. With too few coins nothing changes.
		/// </summary>
		void CheckBattleOrBuy(ref int shipAvailable, int cost, int shipIndex)
		{
			if (shipAvailable == 1)
			{
				StartRun(shipIndex);
			}

			else if (coins >= cost)
			{
				shipAvailable = 1;
				// The unlock is saved before the coins are taken; GetCoins then saves the new
				// balance.
				SaveShipData();
				GetCoins(-cost);

				MainMenuManager.instance.UpdateCoin();
				MainMenuManager.instance.UpdateShip();

				AnalyticsManager.instance.ShipPurchased(shipIndex);
			}

			else
			{
				//Insufficient coins
			}
		}

		void StartRun(int shipIndex)
		{
			MainMenuManager.instance.StartRun();
			RunManager.instance.StartRun(shipIndex);

			AnalyticsManager.instance.GameFlowFunnel(2);
		}

		public void ResetProgress()
		{
			// Removes every key, including coins, highscore, ships, volumes and SawTutorial; the
			// fields here keep their values until the Fetch methods run again.
			PlayerPrefs.DeleteAll();
			AchievementManager.instance.ResetAchievement();
		}

		///  SHIP

		public void SaveShipData()
		{
			PlayerPrefs.SetInt("Ship1", ship1Available);
			PlayerPrefs.SetInt("Ship2", ship2Available);
			PlayerPrefs.SetInt("Ship3", ship3Available);
			PlayerPrefs.SetInt("Ship4", ship4Available);
			PlayerPrefs.SetInt("Ship5", ship5Available);
			PlayerPrefs.SetInt("Ship6", ship6Available);
			PlayerPrefs.SetInt("Ship7", ship7Available);
			PlayerPrefs.SetInt("Ship8", ship8Available);
			PlayerPrefs.SetInt("Ship9", ship9Available);
		}

		public void FetchShipData()
		{
			// Ship1 defaults to 1, so a fresh install owns the first ship; the rest start locked.
			ship1Available = PlayerPrefs.GetInt("Ship1", 1);
			ship2Available = PlayerPrefs.GetInt("Ship2", 0);
			ship3Available = PlayerPrefs.GetInt("Ship3", 0);
			ship4Available = PlayerPrefs.GetInt("Ship4", 0);
			ship5Available = PlayerPrefs.GetInt("Ship5", 0);
			ship6Available = PlayerPrefs.GetInt("Ship6", 0);
			ship7Available = PlayerPrefs.GetInt("Ship7", 0);
			ship8Available = PlayerPrefs.GetInt("Ship8", 0);
			ship9Available = PlayerPrefs.GetInt("Ship9", 0);
		}

		public void GetCoins(int amount)
		{
			coins += amount;
			SaveCoinsData();
			MainMenuManager.instance.UpdateCoin();

			// An amount of zero goes to the spent branch. When spending, the negative amount
			// itself is added to sessionGoldSpent.
			if (amount > 0)
			{
				if (AnalyticsManager.instance != null)
				{
					AnalyticsManager.instance.sessionGoldEarned += amount;
				}
			}
			else
			{
				if (AnalyticsManager.instance != null)
				{
					AnalyticsManager.instance.sessionGoldSpent += amount;
				}
			}
		}

		public void SaveCoinsData()
		{
			PlayerPrefs.SetInt("Coins", coins);
		}

		public void FetchCoinsData()
		{
			coins = PlayerPrefs.GetInt("Coins", 0);
		}

		public void SaveHighscore()
		{
			PlayerPrefs.SetInt("Highscore", highscore);
		}

		public void FetchHighscore()
		{
			highscore = PlayerPrefs.GetInt("Highscore", 0);
		}

		public void GetHighscore(int newHighscore)
		{
			// Only a strictly higher score is saved, shown, posted and checked for rank
			// achievements.
			if (newHighscore > highscore)
			{
				highscore = newHighscore;
				SaveHighscore();
				MainMenuManager.instance.UpdateHighscore();

				SocialManager.instance.PostScore(highscore);

				AchievementManager.instance.TryRankAchievement(highscore);
			}
		}

		public void GetPeriodicAdReward()
		{
			GetCoins(periodicAdRewardCoinCount);

			AnalyticsManager.instance.sessionFreeGoldPlayCount++;
		}

		void InitSettings()
		{
			soundVolume = PlayerPrefs.GetFloat("SoundVolume", 1);
			musicVolume = PlayerPrefs.GetFloat("MusicVolume", 0.75f);

			MasterAudio.MasterVolumeLevel = soundVolume;
			MasterAudio.PlaylistMasterVolume = musicVolume;
		}

		public void SetSoundScrollbar(float value)
		{
			// The value is applied and saved at once, but soundVolume keeps the value read at
			// startup; the same holds for musicVolume below.
			MasterAudio.MasterVolumeLevel = value;
			PlayerPrefs.SetFloat("SoundVolume", value);
		}

		public void SetMusicScrollbar(float value)
		{
			MasterAudio.PlaylistMasterVolume = value;
			PlayerPrefs.SetFloat("MusicVolume", value);
		}

		public void OnApplicationQuit()
		{
			if(AnalyticsManager.instance != null)
			{
				AnalyticsManager.instance.SessionEnd();
			}
		}
	}
}
