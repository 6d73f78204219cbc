/*
 * Declares Init and PlaySound with empty bodies, so asking this class to play a sound by name does
 * nothing.
 */
using UnityEngine;

namespace MELVANIA.Managers
{
    public class SoundManager : MonoBehaviour
    {

        #region Initializations
        public void Init()
        {
           
        }
        #endregion
        #region Helpers
        public void PlaySound(string name)
        {
        }
        #endregion
    }
}
