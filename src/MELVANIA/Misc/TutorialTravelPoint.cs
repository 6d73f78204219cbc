using UnityEngine;
using MELVANIA.Interface;
using MELVANIA.Managers;

namespace MELVANIA.Misc
{
    /// <summary>
    /// A tutorial travel point: when the player ship touches it, it hides itself and tells the
    /// TutorialManager. Needs a trigger collider on the same object.
    /// </summary>
    public class TutorialTravelPoint : MonoBehaviour, IPlayerTouchable
    {
        public void PlayerTouchIn()
        {
            // A point already reached counts only once, even if touched twice in one frame.
            if (!gameObject.activeSelf)
            {
                return;
            }

            gameObject.SetActive(false);
            TutorialManager.instance.TraveledToTravelPoint();
        }

        public void PlayerTouchOut()
        {
        }
    }
}
