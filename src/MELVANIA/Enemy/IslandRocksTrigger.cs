/*
 * Rock collider that implements player and enemy weapon hit interfaces, but every handler except
 * melee is empty. A player melee hit sends the enemy's melleReturnDamage back to the player, and
 * incoming damage never reaches the enemy's health.
 */
using UnityEngine;
using MELVANIA.Interface;

namespace MELVANIA.Enemy
{
    public class IslandRocksTrigger : MonoBehaviour, IPlayerBulletHit, ILaserHittable, IGrenadeHittable, IFlameHittable, IRocketHittable, IPlayerMelleHittable, IEnemyBulletHit, IEnemyRocketHittable, IEnemyLaserHittable
    {
        public EnemyController enemyController;

        public void EnemyBulletHit(float damage)
        {
            
        }

        public void EnemyLaserHit(float damage)
        {
            
        }

        public void EnemyRocketHit(float damage)
        {
            
        }

        public void FlameHit(float damage)
        {
            
        }

        public void GrenadeHit(float damage)
        {
            
        }

        public void LaserHit(float damage)
        {
            
        }

        public void PlayerBulletHit(float damage)
        {
            
        }

        public void PlayerMelleHit(float damage)
        {
            enemyController.PlayerMelleReturn();
        }

        public void RocketHit(float damage)
        {
            
        }
    }
}
