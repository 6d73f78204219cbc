/*
 * Asset holding a list of EnemyDataSO entries, a type that declares no fields.
 */
using System.Collections.Generic;
using UnityEngine;
using MELVANIA.Enums;

namespace MELVANIA.SO
{
    public class EnemyDataCollectionSO : ScriptableObject
    {
        public List<EnemyDataSO> enemyDatas;
    }
}
