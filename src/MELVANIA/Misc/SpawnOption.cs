using UnityEngine;

namespace MELVANIA.Misc
{
    /// <summary>
    /// One wave the Spawner can pick: enemy, optional land enemy (-1 for none), formation and the
    /// wave's difficulty rating.
    /// </summary>
    public struct SpawnOption
    {
        public int enemyIndex;
        public int landEnemyIndex;
        public GameObject formation;
        public float difficulty;

        public SpawnOption(int _enemyIndex, int _landEnemyIndex, GameObject _formation, float _difficulty)
        {
            enemyIndex = _enemyIndex;
            landEnemyIndex = _landEnemyIndex;
            formation = _formation;
            difficulty = _difficulty;
        }
    }
}
