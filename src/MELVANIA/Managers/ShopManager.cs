    /*
     * Declares Init, BuyCoins and UpdateUserStats with empty bodies, so calling any of them has no
     * effect for any chestIndex.
     */
    using UnityEngine;

    namespace MELVANIA.Managers
    {
        public class ShopManager : MonoBehaviour
        {
            #region Monobehavior
            #endregion
            #region Initializations
            public void Init()
			{
				
			}
			#endregion
            #region Main Menu
			public void BuyCoins(int chestIndex)
			{
			}

            #endregion
			#region Main Runs
			#endregion
            #region Helpers
            public void UpdateUserStats()
            {

            }
            #endregion
        }
    }
