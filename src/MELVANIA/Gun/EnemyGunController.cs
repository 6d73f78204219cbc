/*
 * An enemy gun that fires in bursts on a cooldown and can be given health so player bullets
 * destroy it. Update adds scaled time to cooldownTimer and calls Shoot each time it reaches
 * cooldown. Shoot alternates between firing ticks and silent ticks, spawning pooled bullets from
 * bulletOrigin and every extra origin. PlayerBulletHit lowers currentHealth; the first drop to
 * zero or below marks the gun dead, which stops firing and disables its collider. Init must run
 * first, since it resets the counters and health.
 */
using System.Collections.Generic;
using UnityEngine;
using MELVANIA.Misc;
using MELVANIA.SO;
using MELVANIA.Enums;
using MELVANIA.Interface;
using MELVANIA.Managers;
using DarkTonic.MasterAudio;

namespace MELVANIA.Gun
{
    [System.Serializable]
    public class EnemyGunController : GunController, IPlayerBulletHit
    {
        public List<Transform> extraBulletOrigins;
        public int gunIndex;
        /// <summary>
        /// Firing ticks per burst; at least one tick fires even when this is 0.
        /// </summary>
        public int bulletsInOneBurst;
        /// <summary>
        /// Silent ticks between bursts; there is at least one even when this is 0.
        /// </summary>
        public int bulletsInWaitTime;
        protected int trueBulletsCount;
        protected int falseBulletsCount;
        protected bool inTrueMode = true;

        public bool hasHealth;
        public float health;
        protected float currentHealth;
        protected bool isDead;
        private Collider bulletCollider;

        public EnemyGunGUI enemyGunGUI;
        public BulletType bulletType;

        public override void Init(GunDataSO gunData, GunDataSO gunDataBase, float playerFireRate)
        {
            base.Init(gunData, gunDataBase, playerFireRate);

            trueBulletsCount = 0;
            falseBulletsCount = 0;
            inTrueMode = true;
            currentHealth = health;
            isDead = false;
            bulletCollider = GetComponent<Collider>();
            // Only guns with health keep their collider enabled.
            if (hasHealth)
            {
                bulletCollider.enabled = true;
            }
            else
            {
                bulletCollider.enabled = false;
            }
            if(enemyGunGUI != null)
            {
                enemyGunGUI.Init();
            }
        }
        private void Update()
        {
            if (isActive && !isDead && !RunManager.instance.paused)
            {
                cooldownTimer += Time.deltaTime * RunManager.instance.enemyGunTimeScale;
                // The timer resets to 0 rather than subtracting cooldown, so any overshoot is
                // dropped: with cooldown 1, a frame that reaches 1.2 loses 0.2.
                if (cooldownTimer >= cooldown)
                {
                    Shoot();
                    cooldownTimer = 0f;
                }
                if(enemyGunGUI != null)
                {
                    // Health as a percentage: health 50 and currentHealth 20 give 40.
                    enemyGunGUI.UpdateGUI(currentHealth / health * 100f);
                }
            }
        }

        /// <summary>
        /// With bulletsInOneBurst 3 and bulletsInWaitTime 2, ticks 1 to 3 fire, ticks 4 and 5 are
        /// silent, and tick 6 starts the next burst. A firing tick spawns one bullet per origin but
        /// plays the sound once.
        /// </summary>
        protected override void Shoot()
        {
            if(inTrueMode)
            {
                SpawnBullet(bulletOrigin.position, bulletOrigin.forward);
                foreach (Transform extraBulletOrigin in extraBulletOrigins)
                {
                    SpawnBullet(extraBulletOrigin.position, extraBulletOrigin.forward);
                }

                trueBulletsCount += 1;

                if(trueBulletsCount >= bulletsInOneBurst)
                {
                    inTrueMode = false;
                    falseBulletsCount = 0;
                }

                MasterAudio.PlaySound(bulletFireSound);
            }
            else
            {
                falseBulletsCount += 1;
                if(falseBulletsCount >= bulletsInWaitTime)
                {
                    inTrueMode = true;
                    trueBulletsCount = 0;
                }
            }

        }

        protected virtual void SpawnBullet(Vector3 position, Vector3 direction)
        {
            GameObject bullet = Pooler.instance.GetBullet(bulletType);
            bullet.GetComponent<EnemyBulletController>().Init(position, direction, damage, muzzleVelocity, bulletLifeTime);
            bullet.GetComponent<EnemyBulletController>().damage = damage;

        }

        /// <summary>
        /// The damage parameter hides the field of the same name. isDead makes Death run only once,
        /// however many hits follow.
        /// </summary>
        public void PlayerBulletHit(float damage)
        {
            currentHealth -= damage;

            if (currentHealth <= 0 && !isDead)
            {
                isDead = true;
                Death();
            }
        }

        protected virtual void Death()
        {
            bulletCollider.enabled = false;
        }

    }
}
