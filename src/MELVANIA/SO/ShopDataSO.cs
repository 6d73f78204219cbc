/*
 * Asset holding a list of CoinDollarConversion entries.
 */
using System.Collections.Generic;
using UnityEngine;
using MELVANIA.Misc;

namespace MELVANIA.SO
{
    public class ShopDataSO : ScriptableObject
    {
        public List<CoinDollarConversion> conversions;
    }
}
