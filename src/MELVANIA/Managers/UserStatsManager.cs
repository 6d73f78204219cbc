/*
 * Provides entry points for initialising and for saving coins, unlocks and the current ship; every
 * body is empty, so each call has no effect.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;

namespace MELVANIA.Managers
{
    public class UserStatsManager : MonoBehaviour
    {
        public void Init()
        {
            
        }

        public void SaveCoins()
        {
            
        }
        
        public void SaveUnlock()
        {
            
        }
        
        public void SaveCurrentShip()
        {
            
        }
    }
}
