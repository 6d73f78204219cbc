/*
 * Asset listing gun data. The swapper searches it by gun type and passes entry 0 as default data.
 */
using System.Collections.Generic;
using UnityEngine;
using MELVANIA.Enums;

namespace MELVANIA.SO
{
    [CreateAssetMenu]
    public class GunDataCollectionSO : ScriptableObject
    {
        public List<GunDataSO> gunDatas;
    }
}
