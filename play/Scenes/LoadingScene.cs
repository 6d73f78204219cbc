using UnityEngine;
using UnityEngine.UI;
using MELVANIA.Managers;
using MELVANIA.Misc;

namespace Play
{
	/// <summary>
	/// The Loading scene (J1): the loading screen with its ship bar, and the managers that live for
	/// the whole session (each calls DontDestroyOnLoad on itself in Awake).
	/// </summary>
	public static class LoadingScene
	{
		public static void Build()
		{
			Managers();

			GameObject canvas = Ui.Canvas("LoadingCanvas");
			Ui.Text(canvas.transform, "LoadingText", "Loading...");
			Image ship = Ui.Image(canvas.transform, "LoadingShip");

			LoadingScreenManager loading = Ui.Node("LoadingScreenManager").AddComponent<LoadingScreenManager>();
			loading.loadingShipTransform = World.Rect(ship.gameObject);
		}

		/// <summary>
		/// The persistent managers with their inspector values. GameScene holds the same set so it
		/// can be started on its own; a later copy destroys itself in Awake.
		/// </summary>
		public static void Managers()
		{
			GameObject analytics = Ui.Node("AnalyticsManager");
			AnalyticsManager am = analytics.AddComponent<AnalyticsManager>();
			am.fpsCounter = analytics.AddComponent<AnalyticsFPSCounter>();

			AdsManager ads = Ui.Node("AdsManager").AddComponent<AdsManager>();
			ads.gameID = "3012345";

			Ui.Node("SocialManager").AddComponent<SocialManager>();

			AchievementManager ach = Ui.Node("AchievementManager").AddComponent<AchievementManager>();
			ach.rankAchievementScores = new int[] { 100, 500, 1000, 2500, 5000, 10000, 25000, 50000, 100000, 250000 };
			ach.rankAchievementCoinReward = new int[] { 10, 25, 50, 100, 200, 300, 500, 750, 1000, 2000 };

			FontsManager fonts = Ui.Node("FontsManager").AddComponent<FontsManager>();
			fonts.englishFont = new Font("EnglishFont");
			fonts.hindiFont = new Font("HindiFont");
			fonts.scaleHindiFont = 1.2f;

			IAPManager iap = Ui.Node("IAPManager").AddComponent<IAPManager>();
			iap.shopDataSO = Data.Master().shopDataSO;
		}
	}
}
