/*
 * Formation enemy whose death skips the loot drop. A player kill scores and logs a message instead
 * of calling enemyDropper. Guns are still disabled, the spawner is told and the object is
 * destroyed. Update repeats the base frame logic for GUI, slot easing and model height.
 */
using UnityEngine;
using MELVANIA.Gun;
using MELVANIA.Misc;
using MELVANIA.Managers;

namespace MELVANIA.Enemy
{
    public class EnemyDestructible : EnemyController
    {
        void Update()
        {
            if (enemyGUI != null)
            {
                enemyGUI.UpdateGUI(CurrentHealthPercentage, enemyModel);
            }

            transform.position = Vector3.Lerp(transform.position, formationLeader.transform.position + formationLeader.transform.right * offset, lerpFactor);
            transform.rotation = Quaternion.Slerp(transform.rotation, formationLeader.rotation, slerpFactor);

            if (isShip)
            {
                enemyModel.position = HelperFunctions.Grounded(transform.position) + Vector3.up * modelHeight;
            }
            else
            {
                enemyModel.position = transform.position + Vector3.up * modelHeight;
            }
        }

        /// <summary>
        /// Replaces the base Death without calling it, so changes to the base death steps must be
        /// repeated here.
        /// </summary>
        public override void Death(bool byPlayer)
        {
            if(byPlayer)
            {
                Managers.ScoreManager.instance.EnemyDeath();
                DestructibleExplode();
            }

            for(int i = 0; i < guns.Count; i++)
            {
                guns[i].Disable();
            }

            Managers.Spawner.instance.EnemyDeath(adjustedEnemyDifficultyRating);

            Destroy(gameObject);
        }

        void DestructibleExplode()
        {
            Debug.Log("Destructible Destroyed");
        }
    }
}
