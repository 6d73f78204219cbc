/*
 * Builds the menu objects for GameScene. GameManager is created first and its ship prices are set,
 * then MainMenuManager, whose fields are filled with every canvas, text, scrollbar and overlay
 * created here. Every button's onClick calls a MainMenuManager handler or the gameGui from the
 * WorldRefs, and its object name is what the host's click command searches for. Only the main menu
 * canvas uses Ui.Canvas's defaults; every other canvas is built with Ui.Canvas(name, null, false).
 * The last steps hand the pause and death canvases to gameGui and move the HUD canvas under the
 * in-game canvas, so WorldRefs must already be built.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using MELVANIA.Managers;
using MELVANIA.UI;

namespace Play
{
	/// <summary>
	/// The menu half of GameScene (J2-J4, J11, J12, J14-J18): GameManager with its prices, and
	/// MainMenuManager with every canvas, text, overlay, scrollbar and a Button per handler, plus
	/// the AutoTranslate labels. Button names are the command names of the host's `click`.
	/// </summary>
	public static class MenuUi
	{
		/// <summary>
		/// These sizes set both the Text font size and AutoTranslate's englishFontSize.
		/// </summary>
		const int TitleSize = 48;
		const int LabelSize = 32;

		public static MainMenuManager Build(WorldRefs w)
		{
			GameManager gm = Ui.Node("GameManager").AddComponent<GameManager>();
			// Ship 1 is owned from the start (FetchShipData defaults it to 1), so it costs nothing.
			gm.ship1Cost = 0;
			// The costs array below reads these prices, so changing one also changes the price
			// shown on that ship's buy overlay.
			gm.ship2Cost = 500;
			gm.ship3Cost = 1000;
			gm.ship4Cost = 2000;
			gm.ship5Cost = 3500;
			gm.ship6Cost = 5000;
			gm.ship7Cost = 7500;
			gm.ship8Cost = 10000;
			gm.ship9Cost = 15000;
			gm.periodicAdRewardCoinCount = 100;
			gm.timePeriodForRewardAd = 60;

			MainMenuManager mm = Ui.Node("MainMenuManager").AddComponent<MainMenuManager>();

			// ---- main menu ----
			GameObject menu = Ui.Canvas("MainMenuCanvas");
			Transform m = menu.transform;
			mm.mainMenuManagerCanvas = menu;
			mm.dockyardManager = menu.AddComponent<DockyardManager>();
			Label(m, "CoinsLabel", "Coins", LabelSize);
			mm.coinsText = Ui.Text(m, "Coins", "0");
			Label(m, "HighscoreLabel", "Highscore", LabelSize);
			mm.highscoreText = Ui.Text(m, "Highscore", "0");

			mm.shipScrollbar = Ui.Scrollbar(m, "ShipScrollbar");
			// The handle spans one ninth of the track, one step for each of the nine BattleOrBuy
			// buttons.
			mm.shipScrollbar.size = 1f / 9f;
			mm.shipScrollbar.value = 0f;
			Ui.Button(m, "ShipScrollLeft", mm.LeftShip);
			Ui.Button(m, "ShipScrollRight", mm.RightShip);

			Label(m, "PlayLabel", "Play", TitleSize);
			int[] costs = { gm.ship1Cost, gm.ship2Cost, gm.ship3Cost, gm.ship4Cost, gm.ship5Cost,
				gm.ship6Cost, gm.ship7Cost, gm.ship8Cost, gm.ship9Cost };
			GameObject[] overlays = new GameObject[9];
			// Ships are numbered 1 to 9, so buttons BattleOrBuy1 to BattleOrBuy9 match ship
			// numbers and costs[i - 1].
			for (int i = 1; i <= 9; i++)
			{
				// A per-iteration copy is needed because the lambda captures variables. Without
				// it, every button would see the loop's final value and call BattleOrBuy(10).
				int ship = i;
				Button b = Ui.Button(m, "BattleOrBuy" + i, () => mm.BattleOrBuy(ship));
				// The buy overlay over a locked ship shows its price.
				overlays[i - 1] = Ui.Text(b.transform, "BuyShip" + i, costs[i - 1].ToString()).gameObject;
			}
			// overlays[i - 1] belongs to ship i, so buyShip2 is the "500" overlay under
			// BattleOrBuy2.
			mm.buyShip1 = overlays[0];
			mm.buyShip2 = overlays[1];
			mm.buyShip3 = overlays[2];
			mm.buyShip4 = overlays[3];
			mm.buyShip5 = overlays[4];
			mm.buyShip6 = overlays[5];
			mm.buyShip7 = overlays[6];
			mm.buyShip8 = overlays[7];
			mm.buyShip9 = overlays[8];

			// Btn also adds a translated child, here "SettingsOpenLabel" with the key "Settings".
			Btn(m, "SettingsOpen", mm.OpenSettingsMenu, "Settings");
			Btn(m, "ShopOpen", mm.OpenShopMenu, "Shop");
			Btn(m, "WikiOpen", mm.OpenWikiMenu, "Wiki");
			Btn(m, "NewsOpen", mm.OpenNewsMenu, "News");
			Btn(m, "CreditsOpen", mm.OpenCreditsMenu, "Credits");
			Btn(m, "FeedbackOpen", mm.OpenFeedbackMenu, "Feedback");
			Btn(m, "Leaderboard", mm.ShowLeaderboard, "Leaderboard");
			Btn(m, "Achievements", mm.ShowAchievement, "Achievements");
			Button google = Ui.Button(m, "GoogleConnect", mm.GoogleSignInOrOut);
			// This label is plain Text with no AutoTranslate, unlike the labels that Btn creates.
			mm.googleConnectText = Ui.Text(google.transform, "GoogleConnectText", "Connect");
			// Shown by CheckPeriodicAd once the period has passed.
			mm.periodicAdButton = Btn(m, "PeriodicAd", mm.PeriodicAd, "FreeCoins").gameObject;
			// The button is hidden when it is built.
			mm.periodicAdButton.SetActive(false);

			// ---- settings ----
			GameObject settings = Ui.Canvas("SettingsCanvas", null, false);
			Transform s = settings.transform;
			mm.mainScreenSettingCanvas = settings;
			mm.settingsManager = settings.AddComponent<SettingsManager>();
			Label(s, "SettingsTitle", "Settings", TitleSize);
			Label(s, "SoundLabel", "Sound", LabelSize);
			// The pause canvas's sound and music scrollbars use these same handlers.
			mm.soundScrollbar = Ui.Scrollbar(s, "SoundScrollbar", mm.GetSoundScrollbar);
			Label(s, "MusicLabel", "Music", LabelSize);
			mm.musicScrollbar = Ui.Scrollbar(s, "MusicScrollbar", mm.GetMusicScrollbar);
			Label(s, "LanguageLabel", "Language", LabelSize);
			Ui.Button(s, "LanguageLeft", mm.ChangeLanuageLeft);
			Label(s, "LanguageName", "LanguageName", LabelSize);
			Ui.Button(s, "LanguageRight", mm.ChangeLanguageRight);
			Btn(s, "ResetProgress", mm.ResetProgress, "ResetProgress");
			// This handler belongs to the run objects' gameGui rather than MainMenuManager, so
			// w.gameGui must not be null.
			Btn(s, "ReplayTutorial", w.gameGui.ReplayTutorial, "ReplayTutorial");
			Btn(s, "SettingsClose", mm.CloseSettingsMenu, "Close");

			// ---- shop ----
			GameObject shop = Ui.Canvas("ShopCanvas", null, false);
			Transform sh = shop.transform;
			mm.shopMenuCanvas = shop;
			mm.shopManager = shop.AddComponent<ShopManager>();
			Label(sh, "ShopTitle", "Shop", TitleSize);
			Btn(sh, "ShopAd", mm.ShopAd, "WatchAd");
			// If there is no master or shop data, packCount is 0 and no IAP buttons are made.
			var packs = w.master != null && w.master.shopDataSO != null ? w.master.shopDataSO.conversions : null;
			int packCount = packs != null ? packs.Count : 0;
			for (int i = 0; i < packCount; i++)
			{
				// A per-iteration copy for the same capture reason as ship above. With Data.Shop
				// this gives IAP0 to IAP3.
				int pack = i;
				Button b = Ui.Button(sh, "IAP" + i, () => mm.IAP(pack));
				// InvariantCulture keeps "." as the decimal point, so the label reads e.g. "1000
				// coins $0.99" in any locale.
				Ui.Text(b.transform, "IAP" + i + "Label", packs[i].coins + " coins $" + packs[i].dollars.ToString(System.Globalization.CultureInfo.InvariantCulture));
			}
			Btn(sh, "ShopClose", mm.CloseShopMenu, "Close");

			// ---- wiki, news, credits ----
			mm.wikiCanvas = Panel("Wiki", "Ships, guns, spells and enemies of the ocean.", mm.CloseWikiMenu);
			mm.newsCanvas = Panel("News", "New ships and formations have arrived.", mm.CloseNewsMenu);
			mm.creditsCanvas = Panel("Credits", "Made by the MELVANIA team.", mm.CloseCreditsMenu);

			// ---- feedback ----
			GameObject feedback = Ui.Canvas("FeedbackCanvas", null, false);
			Transform f = feedback.transform;
			mm.feedbackCanvas = feedback;
			Label(f, "FeedbackTitle", "Feedback", TitleSize);
			// The host's type command sets this field's text and then invokes onEndEdit.
			Ui.Input(f, "FeedbackInput", mm.TakeFeedback);
			Btn(f, "FeedbackSend", mm.SendFeedback, "Send");
			Btn(f, "FeedbackClose", mm.CloseFeedbackMenu, "Close");

			// ---- in game: the HUD of the run objects sits in the in-game canvas with the pause button ----
			GameObject inGame = Ui.Canvas("InGameCanvas", null, false);
			mm.inGameMenuCanvas = inGame;
			// The in-game canvas holds only this button until the HUD is moved here at the end.
			Ui.Button(inGame.transform, "Pause", mm.PauseGame);

			// ---- pause ----
			GameObject pause = Ui.Canvas("PauseCanvas", null, false);
			Transform p = pause.transform;
			mm.pauseMenuCanvas = pause;
			Label(p, "PausedTitle", "Paused", TitleSize);
			Btn(p, "Resume", mm.ResumeRun, "Resume");
			Btn(p, "Restart", mm.RestartRun, "Restart");
			Btn(p, "Exit", mm.ExitRun, "Exit");
			Label(p, "PauseSoundLabel", "Sound", LabelSize);
			mm.pauseSoundScrollbar = Ui.Scrollbar(p, "PauseSoundScrollbar", mm.GetSoundScrollbar);
			Label(p, "PauseMusicLabel", "Music", LabelSize);
			mm.pauseMusicScrollbar = Ui.Scrollbar(p, "PauseMusicScrollbar", mm.GetMusicScrollbar);

			// ---- death ----
			GameObject death = Ui.Canvas("DeathCanvas", null, false);
			Transform d = death.transform;
			mm.deathCanvas = death;
			Label(d, "GameOverTitle", "GameOver", TitleSize);
			Btn(d, "WatchAd", mm.WatchAd, "WatchAd");
			Btn(d, "PayCoins", mm.PayCoinToRevive, "Revive");
			Btn(d, "Skip", mm.ShowDirectSummary, "Skip");

			// ---- summary ----
			GameObject summary = Ui.Canvas("SummaryCanvas", null, false);
			Transform su = summary.transform;
			mm.summaryCanvas = summary;
			Label(su, "SummaryTitle", "GameOver", TitleSize);
			Label(su, "SummaryScoreLabel", "Score", LabelSize);
			mm.summaryScore = Ui.Text(su, "SummaryScore", "0");
			// Only score and coins get a NumberToTextScroller; the kill and rescue counts are
			// plain Text.
			mm.summaryScore.gameObject.AddComponent<NumberToTextScroller>();
			Label(su, "SummaryCoinsLabel", "Coins", LabelSize);
			mm.summaryCoins = Ui.Text(su, "SummaryCoins", "0");
			mm.summaryCoins.gameObject.AddComponent<NumberToTextScroller>();
			mm.summaryEnemyKilled = Ui.Text(su, "SummaryEnemiesKilled", "0");
			mm.summaryBossesKilled = Ui.Text(su, "SummaryBossesKilled", "0");
			mm.summaryHumansRescued = Ui.Text(su, "SummaryHumansRescued", "0");
			Btn(su, "Continue", mm.HideSummaryScreen, "Continue");

			// ---- wiring to the run objects ----
			w.gameGui.pauseMenu = pause;
			w.gameGui.deathMenu = death;
			// Passing false keeps the HUD's local layout instead of its world position. A
			// WorldRefs without a HUD canvas skips this step.
			if (w.hudCanvas != null)
				w.hudCanvas.transform.SetParent(inGame.transform, false);

			return mm;
		}

		/// <summary>A Button with a translated label child named NAME + "Label".</summary>
		static Button Btn(Transform parent, string name, UnityAction onClick, string key)
		{
			Button b = Ui.Button(parent, name, onClick);
			Label(b.transform, name + "Label", key, LabelSize);
			return b;
		}

		/// <summary>A Text whose words come from the language files through AutoTranslate.</summary>
		static Text Label(Transform parent, string name, string key, int size)
		{
			// The text starts as the key itself, such as "Coins".
			Text t = Ui.Text(parent, name, key);
			t.fontSize = size;
			AutoTranslate a = t.gameObject.AddComponent<AutoTranslate>();
			a.key = key;
			a.englishFontSize = size;
			return t;
		}

		/// <summary>A closed info canvas (wiki, news, credits) with a title, a body and a close button.</summary>
		static GameObject Panel(string key, string body, UnityAction close)
		{
			// For example, the key "Wiki" produces WikiCanvas, WikiTitle, WikiText and WikiClose
			// with a WikiCloseLabel.
			GameObject c = Ui.Canvas(key + "Canvas", null, false);
			Label(c.transform, key + "Title", key, TitleSize);
			Ui.Text(c.transform, key + "Text", body);
			Btn(c.transform, key + "Close", close, "Close");
			return c;
		}
	}
}
