/*
 * Shows and hides a single tutorial message panel. ShowMessage sets the text and plays the panel's
 * move-in transition, and CloseMessage plays its move-out transition.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FlipWebApps.BeautifulTransitions.Scripts.Transitions.Components.GameObject;
using UnityEngine.UI;
using MELVANIA.Enemy;
using MELVANIA.Pickup;
using MELVANIA.Formation;
using MELVANIA.Enums;

namespace MELVANIA.Managers
{
    public class TutorialGUIManager : MonoBehaviour
    {
        public static TutorialGUIManager instance;

        public TransitionMove messageMove;
        public Text messageText;

        private void Awake()
        {
            instance = this;
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {

        }

        public void ShowMessage(string text)
        {
            // The text is set before the transition starts, so the panel enters already showing
            // it; CloseMessage leaves the text in place.
            messageText.text = text;
            PlayMessageTransition();
        }

        void PlayMessageTransition()
        {
            messageMove.TransitionIn();
        }
        void CompleteMessageTransition()
        {
            messageMove.TransitionOut();
        }

        public void CloseMessage()
        {
            CompleteMessageTransition();
        }
    }
}
