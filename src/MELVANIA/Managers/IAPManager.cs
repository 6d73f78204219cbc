using UnityEngine;
using MELVANIA.Misc;
using MELVANIA.SO;

namespace MELVANIA.Managers
{
    /// <summary>
    /// Persistent singleton that sells the shop's coin packs through the store's billing service.
    /// Coins are added only when the store answers that the pack was paid for.
    /// </summary>
    public class IAPManager : MonoBehaviour
    {
        //singleton instance
        public static IAPManager instance;

        //coin packs on sale
        public ShopDataSO shopDataSO;

        //awake
        private void Awake()
        {
            //Singleton setup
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

        /// <summary>
        /// index is the pack's place in shopDataSO.conversions.
        /// </summary>
        public void BuyProduct(int index)
        {
            CoinDollarConversion pack = shopDataSO.conversions[index];
            Billing.Store.Buy(pack.productId, paid => BuyProductResult(pack, paid));
        }

        //store answer
        void BuyProductResult(CoinDollarConversion pack, bool paid)
        {
            // An unpaid or cancelled purchase changes nothing.
            if (paid)
            {
                GameManager.instance.GetCoins(pack.coins);
            }
        }
    }
}
