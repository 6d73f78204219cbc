/*
 * Island collider that answers a player melee hit by hitting the player with the enemy's
 * melleReturnDamage, ignoring the incoming damage.
 */
using UnityEngine;
using MELVANIA.Interface;

namespace MELVANIA.Enemy
{
    public class IslandHitTrigger : MonoBehaviour, IPlayerMelleHittable
    {
        public EnemyController enemyController;

        public void PlayerMelleHit(float damage)
        {
            enemyController.PlayerMelleReturn();
        }
    }
}
