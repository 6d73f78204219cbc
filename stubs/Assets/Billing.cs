// Stand-in for the app store's in-app billing service. It never charges anyone: every purchase is
// answered unpaid unless a test sets Store.Pays itself.
using System;

namespace Billing
{
    public static class Store
    {
        /// <summary>Answer given to Buy. False (unpaid) by default; only a test's own code sets it.</summary>
        public static bool Pays;

        /// <summary>Last product asked for (null before any).</summary>
        public static string LastProduct;

        /// <summary>Asks to buy productId; onResult gets true only when Pays is set.</summary>
        public static void Buy(string productId, Action<bool> onResult)
        {
            LastProduct = productId;
            bool paid = Pays;
            UnityEngine.Debug.Log("[billing] buy " + productId + ": " + (paid ? "paid" : "unpaid"));
            if (onResult != null)
            {
                onResult(paid);
            }
        }
    }
}
