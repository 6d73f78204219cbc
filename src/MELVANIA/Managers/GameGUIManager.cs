/*
 * Drives the in-game HUD: score, pop-up messages, the kill streak counter, name and timer, and the
 * hurt flash. Each animation is a pair of transitions chained by listeners that Init registers, so
 * Init must run once before any cycle can finish.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Components.GameObject;
using UnityEngine.SceneManagement;
using DarkTonic.MasterAudio;
using SmartLocalization;

namespace MELVANIA.Managers
{
	public class GameGUIManager : MonoBehaviour
	{
		public static GameGUIManager instance;

		public GameObject pauseMenu;
		public GameObject deathMenu;

		public Text scoreText;

		public TransitionScale scoreScale;

		public Text messageText;
		public TransitionMove messageMove;

		public Text streakText;
		public Image streakTimerImage;

		public Text streakNameText;

		public TransitionScale streakScale;

		public string[] killStreakNames;

		public TransitionFade playerHurtFade;
		public GameObject playerHurt;

		private void Awake()
		{
			instance = this;
		}

		public void Init()
		{
			// Each AddListener adds another callback, so a second Init call would run every
			// completion handler twice.
			scoreScale.TransitionOutConfig.OnTransitionComplete.AddListener(CompleteScoreTransition);
			messageMove.TransitionInConfig.OnTransitionComplete.AddListener(CompleteMessageTransition);
			streakScale.TransitionOutConfig.OnTransitionComplete.AddListener(CompleteStreakTransition);

			playerHurtFade.TransitionInConfig.OnTransitionComplete.AddListener(PlayerHurtTransitionOverListener);
		}

		public void Update()
		{

		}

		public void UpdateScoreGUI(int score, bool ifAnimated = true)
		{
			// The format pads to eight digits: 1234 shows as 00001234.
			scoreText.text = score.ToString("00000000");

			if(ifAnimated)
			    PlayScoreTransition();
		}

		public void ShowMessage(string text)
		{
			messageText.text = text;
			PlayMessageTransition();
		}

		public void ShowPauseMenu()
		{
		}

		public void ShowDeathMenu()
		{
		}

		///////////// Score /////////////

		void PlayScoreTransition()
		{
			// The score transitions out first; CompleteScoreTransition then plays it back in,
			// giving a pulse on each update.
			scoreScale.TransitionOut();
		}

		public void CompleteScoreTransition()
		{
			scoreScale.TransitionIn();
		}

		///////////// Message /////////////
		void PlayMessageTransition()
		{
			messageMove.TransitionIn();
		}

		public void CompleteMessageTransition()
		{
			messageMove.TransitionOut();
		}

		///////////// KillStreak /////////////

		public void UpdateKillStreak(int value)
		{
			streakText.text = value.ToString() + "X";
			PlayStreakTransition();

			UpdateKillStreakNameText(value);
		}

		public void UpdateKillStreakNameText(int killStreakValue)
		{
			// Names appear on every third streak from 3 to 30, at index value/3 - 1: a streak of 3
			// uses entry 0 and 30 uses entry 9, so killStreakNames needs ten entries.
			if((killStreakValue % 3 == 0) && killStreakValue > 0 && killStreakValue <= 30)
			{
				// Turning the object off and on makes Unity fire OnDisable and OnEnable,
				// restarting whatever plays on enable.
				streakNameText.gameObject.SetActive(false);
				streakNameText.text = killStreakNames[killStreakValue/3 - 1];
				streakNameText.gameObject.SetActive(true);
			}
		}

		public void UpdateStreakTimer(float value)
		{
			streakTimerImage.fillAmount = value;
		}

		void PlayStreakTransition()
		{
			streakScale.TransitionOut();
		}

		public void CompleteStreakTransition()
		{
			streakScale.TransitionIn();
		}

		//////////// Revival //////////////

		public void ReplayTutorial()
		{
			SceneManager.LoadScene("Tutorial");
		}

		////////////// playerHurtFade Transition ///////////////

		public void PlayerHurt()
		{
			// Stays on until playerHurtFade's in transition completes and its listener turns it
			// off.
			playerHurt.SetActive(true);
		}

		void PlayerHurtTransitionOverListener()
		{
			playerHurt.SetActive(false);
		}
	}
}
