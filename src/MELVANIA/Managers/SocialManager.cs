/*
 * Wraps Google Play Games sign-in, sign-out, status checks and leaderboard calls behind a
 * singleton that survives scene loads. Start activates the Play Games platform before the first
 * sign-in attempt. The results of sign-in and score posting are only written to the log.
 */
using UnityEngine;
using GooglePlayGames;
namespace MELVANIA.Managers
{
	public class SocialManager : MonoBehaviour
	{
		public static SocialManager instance;

        /// <summary>
        /// The first instance is kept across scene loads, and any later copy destroys its own
        /// GameObject, so instance keeps pointing to the first one.
        /// </summary>
        void Awake()
        {
            if (instance == null)
            {
                DontDestroyOnLoad(gameObject);
                instance = this;
            }
            else if (instance != this)
            {
                Destroy(gameObject);
            }
        }


        void Start()
		{
GooglePlayGames.PlayGamesPlatform.Activate();
            SignIn();
		}

		//Social
		public void SignIn()
		{
			//sign in
            Social.localUser.Authenticate(success =>
            {
                if (success)
                {
                    Debug.Log("Logged In");
                }
                else
                {
                    Debug.Log("Can't Log In");
                }
            });
		}

		public void SignOut()
		{
			GooglePlayGames.PlayGamesPlatform.Instance.SignOut();
		}

		public bool CheckGoogleSignInStatus()
		{
			return GooglePlayGames.PlayGamesPlatform.Instance.IsAuthenticated();
		}


		public void ShowLeaderboard()
		{
			//show leaderboard
			Social.ShowLeaderboardUI();
		}

		public void PostScore(int _score)
		{
			// Reports the score to a fixed leaderboard ID; HighscoreCallback only logs the
			// outcome.
			Social.ReportScore(_score, "YOUR_LEADERBOARD_ID", HighscoreCallback);
		}

        void HighscoreCallback(bool success)
        {
            if (success)
            {
                Debug.Log("Highscore Posted");
            }
            else
            {
                Debug.Log("Can't post high score");
            }
        }
        void Update()
        {

        }
	}
}
