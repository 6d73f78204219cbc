/*
 * Asset that bundles references to the ship, gun, spell, enemy, spawner, drop and shop data
 * assets. The DockyardDataSO field is an int, not an asset reference.
 */
using UnityEngine;

namespace MELVANIA.SO
{
    [CreateAssetMenu]
    [System.Serializable]
    public class MasterSO : ScriptableObject
    {
        public ShipDataCollectionSO ships;
        public GunDataCollectionSO guns;
        public SpellDataCollectionSO spellDatas;
        public EnemyDataSO enemyDataSO;
        public SpawnerDataSO spawnerDataSO;
        public DropDataSO dropDataSO;
        public ShopDataSO shopDataSO;

        public int DockyardDataSO;

    }
}
