/*
 * Holds per-enemy loot settings and forwards them to DropsManager at this object's position. Drop
 * plays the death sound and requests an explosion plus coin and health drops within the min–max
 * counts. DropCoin requests coins only.
 */
using UnityEngine;
using MELVANIA.Enums;
using MELVANIA.Managers;

namespace MELVANIA.Enemy
{
    public class EnemyDropper : MonoBehaviour
    {
        [DarkTonic.MasterAudio.SoundGroup]
        public string enemyDeathSound;
        public ExplosionType explosionType;
        public int minCoinDropCount;
        public int maxCoinDropCount;
        public int minHealthDropCount;
        public int maxHealthDropCount;

        public void Drop()
        {
            DarkTonic.MasterAudio.MasterAudio.PlaySound(enemyDeathSound);

            DropsManager.instance.Death(transform.position, explosionType,
                minCoinDropCount, maxCoinDropCount,
                minHealthDropCount, maxHealthDropCount);
        }

        public void DropCoin()
        {
            DropsManager.instance.DropCoinOnly(transform.position, minCoinDropCount, maxCoinDropCount);
        }
    }
}
