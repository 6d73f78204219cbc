using System;

namespace MELVANIA.Misc
{
    /// <summary>
    /// One shop pack: the store product, the coins it gives and its price in dollars.
    /// </summary>
    [Serializable]
    public class CoinDollarConversion
    {
        public string productId;
        public int coins;
        public float dollars;
    }
}
