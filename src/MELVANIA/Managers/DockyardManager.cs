using UnityEngine;

namespace MELVANIA.Managers
{
    /// <summary>
    /// Shipyard screen manager; every method is currently empty, so calls have no effect.
    /// </summary>
    public class DockyardManager : MonoBehaviour
    {
        // Use this for initialization
        public void Init()
        {

        }
        //buy a ship
        public void BuyShip(int shipIndex)
        {

        }

        //choose a ship
        public void ChooseShip(int shipIndex)
        {

        }

        //start run
        public void StartRun()
        {

        }

        //update userstats
        public void UpdateUserStats()
        {

        }

    }
}
