/*
 * Asset listing ship data. The list starts empty rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MELVANIA.SO
{
    [CreateAssetMenu]
    [System.Serializable]
    public class ShipDataCollectionSO : ScriptableObject
    {
        public List<ShipDataSO> shipDatas = new List<ShipDataSO>();
    }
}
