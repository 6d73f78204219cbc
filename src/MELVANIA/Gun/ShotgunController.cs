/*
 * Fires a six-pellet spread, two pellets from each of three origins, once per cooldown. Init
 * computes the six directions once from yaw angles in degrees. Update advances a timer scaled by
 * the run's player gun time scale and fires when it reaches the cooldown. Each pellet is a pooled
 * shotgun bullet given the gun's damage, speed and lifetime.
 */
using MELVANIA.Enums;
using DarkTonic.MasterAudio;
using UnityEngine;
using MELVANIA.Managers;
using MELVANIA.Misc;

namespace MELVANIA.Gun
{
    public class ShotgunController : GunController
    {
        public int pelletCount;
        public Transform bulletOriginRight;
        public Transform bulletOriginLeft;

        public float spreadAngleRight1;
        public float spreadAngleRight2;
        public float spreadAngleCenter1;
        public float spreadAngleCenter2;
        public float spreadAngleLeft1;
        public float spreadAngleLeft2;

        Vector3 spreadDirectionRight1;
        Vector3 spreadDirectionRight2;
        Vector3 spreadDirectionCenter1;
        Vector3 spreadDirectionCenter2;
        Vector3 spreadDirectionLeft1;
        Vector3 spreadDirectionLeft2;

        public override void Init(SO.GunDataSO gunData, SO.GunDataSO gunDataBase, float playerFireRate)
        {
            base.Init(gunData, gunDataBase, playerFireRate);
            // Rotating forward about the Y axis: an angle of 10 gives about (0.17, 0, 0.98).
            // Changing an angle later has no effect until Init runs again.
            spreadDirectionRight1 = Quaternion.Euler(0, spreadAngleRight1, 0) * Vector3.forward;
            spreadDirectionRight2 = Quaternion.Euler(0, spreadAngleRight2, 0) * Vector3.forward;
            spreadDirectionCenter1 = Quaternion.Euler(0, spreadAngleCenter1, 0) * Vector3.forward;
            spreadDirectionCenter2 = Quaternion.Euler(0, spreadAngleCenter2, 0) * Vector3.forward;
            spreadDirectionLeft1 = Quaternion.Euler(0, spreadAngleLeft1, 0) * Vector3.forward;
            spreadDirectionLeft2 = Quaternion.Euler(0, spreadAngleLeft2, 0) * Vector3.forward;
        }

        private void Update()
        {
            if (isActive)
            {
                // A gun time scale of 0 freezes the timer, so nothing fires.
                cooldownTimer += Time.deltaTime * RunManager.instance.playerGunTimeScale;
                if (cooldownTimer >= cooldown)
                {
                    Shoot();
                    // The timer is reset to 0 rather than reduced by the cooldown, so overshoot is
                    // dropped and at most one volley fires per frame.
                    cooldownTimer = 0;
                }
            }
        }

        protected override void Shoot()
        {
            SpawnBullet(bulletOriginRight.position, spreadDirectionRight1);
            SpawnBullet(bulletOriginRight.position, spreadDirectionRight2);

            SpawnBullet(bulletOrigin.position, spreadDirectionCenter1);
            SpawnBullet(bulletOrigin.position, spreadDirectionCenter2);

            SpawnBullet(bulletOriginLeft.position, spreadDirectionLeft1);
            SpawnBullet(bulletOriginLeft.position, spreadDirectionLeft2);
            // One sound plays per volley, not per pellet.
            MasterAudio.PlaySound(bulletFireSound, 1, null, 0f, null, false, false);
        }

        private void SpawnBullet(Vector3 position, Vector3 direction)
        {
            var tempBullet = Pooler.instance.GetBullet(BulletType.PlayerShotgun);
            tempBullet.GetComponent<PlayerBulletController>().Init(position, direction, damage, muzzleVelocity, bulletLifeTime);
            // Damage is assigned again after Init.
            tempBullet.GetComponent<PlayerBulletController>().damage = damage;
        }
    }
}
