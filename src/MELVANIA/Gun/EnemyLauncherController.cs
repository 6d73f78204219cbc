/*
 * Runs an enemy rocket launcher. Update accumulates a cooldown scaled by the run's enemy gun time
 * scale, calls the inherited Shoot when it elapses and refreshes the health GUI. SpawnBullet takes
 * a pooled projectile and sets its damage, speed and lifetime, then the launcher's explosion
 * radius and slerp factor.
 */
using UnityEngine;
using SO = MELVANIA.SO;
using Misc = MELVANIA.Misc;
using Managers = MELVANIA.Managers;
using DarkTonic.MasterAudio;

namespace MELVANIA.Gun
{
    public class EnemyLauncherController : EnemyGunController
    {
        [Header("Launcher Controller")]
        public float explosionRadius;
        public float slerpFactor;

        public override void Init(SO.GunDataSO gunData, SO.GunDataSO gunDataBase, float playerFireRate)
        {
            base.Init(gunData, gunDataBase, playerFireRate);
        }

        void Update()
        {
            if (isActive && !isDead)
            {
                if (!Managers.RunManager.instance.paused)
                {
                    cooldownTimer += Time.deltaTime * Managers.RunManager.instance.enemyGunTimeScale;

                    if (cooldownTimer >= cooldown)
                    {
                        Shoot();

                        // Reset to zero rather than reduced by cooldown, so any time past the
                        // threshold in that frame is dropped.
                        cooldownTimer = 0f;
                    }

                    if (enemyGunGUI != null)
                    {
                        enemyGunGUI.UpdateGUI((currentHealth / health) * 100f);
                    }
                }
            }
        }

        protected override void SpawnBullet(Vector3 position, Vector3 direction)
        {
            GameObject bullet;
            bullet = Misc.Pooler.instance.GetBullet(bulletType);
            bullet.GetComponent<EnemyBulletController>().Init(position, direction, damage, muzzleVelocity, bulletLifeTime);
            bullet.GetComponent<EnemyBulletController>().damage = damage;
            // The pooled object for bulletType must carry both EnemyBulletController and
            // EnemyRocketController, since both are looked up on the same object.
            bullet.GetComponent<EnemyRocketController>().explosionRadius = explosionRadius;
            bullet.GetComponent<EnemyRocketController>().slerpFactor = slerpFactor;
        }
    }
}
