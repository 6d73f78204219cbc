/*
 * An enemy gun that fires drop bombs. It runs the burst cooldown cycle of EnemyGunController, and
 * for each shot it gives a pooled EnemyDropBombController its radius, damage and scale settings.
 * It then initializes the bomb at the gun's origin or, when ifTargetPlayer is set, at the player's
 * position.
 */
using UnityEngine;
using MELVANIA.Misc;
using MELVANIA.SO;

namespace MELVANIA.Gun
{
    public class EnemyDropBombShooterController : EnemyGunController
    {
        public float explosionRadius;
      
        public bool ifTargetPlayer;
        private Transform playerTransform;

        public float startingScale;
        public float endScale;
        public float flightTime;

        public override void Init(GunDataSO gunData, GunDataSO gunDataBase, float playerFireRate)
        {
            base.Init(gunData, gunDataBase, playerFireRate);
            // Cached once here, so Init must run before any shot aimed at the player.
            playerTransform = MELVANIA.Managers.RunManager.instance.playerController.transform;
        }


        /// <summary>
        /// Same cooldown and burst loop as the base class, but gated only by isActive and isDead.
        /// </summary>
        private void Update()
        {
            if (isActive && !isDead)
            {
                cooldownTimer += Time.deltaTime * MELVANIA.Managers.RunManager.instance.enemyGunTimeScale;

                if (cooldownTimer >= cooldown)
                {
                    Shoot();
                    cooldownTimer = 0f;
                }
                if (enemyGunGUI != null)
                {
                    enemyGunGUI.UpdateGUI(currentHealth / health * 100f);
                }
            }
        }

        protected override void SpawnBullet(Vector3 position, Vector3 direction)
        {
            GameObject bullet = Pooler.instance.GetBullet(bulletType);

            // These fields are set before Init, because Init computes the scale rate from
            // startingScale, endScale and flightTime.
            EnemyDropBombController edlc = bullet.GetComponent<EnemyDropBombController>();
            edlc.explosionRadius = explosionRadius;
            edlc.damage = damage;
            edlc.startingScale = startingScale;
            edlc.endScale = endScale;
            edlc.flightTime = flightTime;

            if (ifTargetPlayer)
            {
                bullet.GetComponent<EnemyBulletController>().Init(HelperFunctions.High(playerTransform.position), direction, damage, muzzleVelocity, bulletLifeTime);
            }
            else
            {
                bullet.GetComponent<EnemyBulletController>().Init(HelperFunctions.High(position), direction, damage, muzzleVelocity, bulletLifeTime);
            }


        }

    }
}
