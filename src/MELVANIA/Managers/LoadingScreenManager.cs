/*
 * Sends the first funnel steps, then loads the tutorial scene if SawTutorial is 0 or unset and the
 * game scene otherwise, sliding a ship right as loading progresses.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace MELVANIA.Managers
{
	public class LoadingScreenManager : MonoBehaviour
	{
		AsyncOperation sceneLoad;

		public float completion;

		public RectTransform loadingShipTransform;

		bool isLoadingScene;

		void Start()
		{
			AnalyticsManager.instance.TutorialFunnel(0);
			AnalyticsManager.instance.GameFlowFunnel(0);

			LoadScene();
		}

		void Update()
		{
			if(isLoadingScene)
			{
				// A progress of 0.5 puts the ship at x 400.
				loadingShipTransform.anchoredPosition = new Vector2(sceneLoad.progress * 800, 0);
			}
		}

		void LoadScene()
		{
			if(PlayerPrefs.GetInt("SawTutorial", 0) == 0)
			{
				sceneLoad = SceneManager.LoadSceneAsync("Tutorial", LoadSceneMode.Single);
				isLoadingScene = true;
			}

			else
			{
				sceneLoad = SceneManager.LoadSceneAsync("GameScene", LoadSceneMode.Single);
				isLoadingScene = true;
			}
		}
	}
}
