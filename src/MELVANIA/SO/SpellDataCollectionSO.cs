/*
 * Asset listing spell data. The swapper finds entries by spellType, and the list starts empty
 * rather than null.
 */
using System.Collections.Generic;
using UnityEngine;

namespace MELVANIA.SO
{
    [CreateAssetMenu]
    [System.Serializable]
    public class SpellDataCollectionSO : ScriptableObject
    {
        public List<SpellDataSO> spellDatas = new List<SpellDataSO>();
    }
}
