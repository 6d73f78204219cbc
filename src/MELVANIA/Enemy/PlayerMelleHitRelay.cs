/*
 * Forwards player melee hits from this collider to the enemy's PlayerMelleHit, which damages the
 * enemy and returns damage to the player.
 */
using UnityEngine;
using MELVANIA.Interface;

namespace MELVANIA.Enemy
{
    public class PlayerMelleHitRelay : MonoBehaviour, IPlayerMelleHittable
    {
        public EnemyController enemyController;

        public void PlayerMelleHit(float damage)
        {
            enemyController.PlayerMelleHit(damage);
        }
    }
}
