/*
 * Lets a collider separate from the enemy root take player weapon hits through the hit interfaces
 * and forwards each one, damage unchanged, to the assigned EnemyController. Bullet and melee hits
 * reach virtual methods, so subclass behaviour such as coin drops applies. The other weapon kinds
 * use the shared non-virtual handlers.
 */
using UnityEngine;
using MELVANIA.Interface;

namespace MELVANIA.Enemy
{
    public class EnemyTriggerRelay : MonoBehaviour, IPlayerBulletHit, ILaserHittable, IGrenadeHittable, IFlameHittable, IRocketHittable, IEmpBlastHittable, IPlayerMelleHittable
    {
        public EnemyController enemyController;

        public void PlayerBulletHit(float damage)
        {
            enemyController.PlayerBulletHit(damage);
        }

        public void LaserHit(float damage)
        {
            enemyController.LaserHit(damage);
        }

        public void GrenadeHit(float damage)
        {
            enemyController.GrenadeHit(damage);
        }

        public void FlameHit(float damage)
        {
            enemyController.FlameHit(damage);
        }

        public void RocketHit(float damage)
        {
            enemyController.RocketHit(damage);
        }

        public void EmpBlastHit(float damage)
        {
            enemyController.EmpBlastHit(damage);
        }

        public void PlayerMelleHit(float damage)
        {
            enemyController.PlayerMelleHit(damage);
        }
    }
}
