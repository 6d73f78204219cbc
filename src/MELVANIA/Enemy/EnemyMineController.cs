/*
 * Formation enemy that explodes when the player destroys it. Besides the usual score, gun
 * shutdown, spawner report and destruction, a player kill takes a pooled explosion, places and
 * scales it, and damages the player if within explosionRadius. A death from the leader's path end
 * skips the blast, and the mine drops no loot. Update matches the base frame logic.
 */
using UnityEngine;
using MELVANIA.Managers;

namespace MELVANIA.Enemy
{
    public class EnemyMineController : EnemyController
    {
        public float explosionRadius;
        public float mineBlastDamage;

        private RaycastHit hit;
        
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
        /// Replaces the base Death without calling it, so enemyDropper is never used here.
        /// </summary>
        public override void Death(bool byPlayer)
        {
            if (byPlayer)
            {
                ScoreManager.instance.EnemyDeath();
                MineExplode();
            }

            for (int i = 0; i < guns.Count; i++)
            {
                guns[i].Disable();
            }

            Spawner.instance.EnemyDeath(adjustedEnemyDifficultyRating);

            Destroy(gameObject);
        }

        void MineExplode()
        {
            GameObject _expl = Misc.Pooler.instance.GetExplosion(Enums.ExplosionType.RocketExplosion);
            _expl.transform.position = HelperFunctions.High(transform.position);
            // Each axis is 1.75 times the radius, e.g. radius 4 gives scale 7.
            _expl.transform.localScale = new Vector3(explosionRadius * 1.75f, explosionRadius * 1.75f, explosionRadius * 1.75f);

            // Strict less-than, so a player exactly at explosionRadius takes no damage; the damage
            // goes through the player's enemy-rocket handler.
            if(HelperFunctions.FindDistanceFromPlayer(transform.position) < explosionRadius)
            {
                RunManager.instance.playerController.EnemyRocketHit(mineBlastDamage);
            }
        }
    }
}
