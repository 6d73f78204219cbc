/*
 * Fires single sniper bullets that alternate between two barrels. The cooldown is halved after the
 * base Init, so the gun fires twice as often while each barrel keeps the base rate. Update
 * advances the timer scaled by the run's gun time scale, and Shoot flips a flag after each shot to
 * pick the next barrel.
 */
using MELVANIA.Enums;
using DarkTonic.MasterAudio;
using UnityEngine;
using MELVANIA.Misc;
using MELVANIA.SO;
using MELVANIA.Managers;

namespace MELVANIA.Gun
{
    public class SniperController : GunController
    {
        public Transform bulletOrigin2;

        /// <summary>
        /// True while the next shot leaves bulletOrigin; false sends it from bulletOrigin2.
        /// </summary>
        bool ifFirstBarrel = true;
        public override void Init(GunDataSO gunData, GunDataSO gunDataBase, float playerFireRate)
        {
            base.Init(gunData, gunDataBase, playerFireRate);
            // With a base cooldown of 1 second, a shot fires every 0.5 seconds and each barrel
            // fires once a second.
            cooldown = cooldown/2f;
        }
        private void Update()
        {
            if (isActive)
            {
                cooldownTimer += Time.deltaTime * RunManager.instance.playerGunTimeScale;
                if (cooldownTimer >= cooldown)
                {
                    Shoot();
                    cooldownTimer = 0;
                }
            }
        }


        protected override void Shoot()
        {
            if (ifFirstBarrel)
            {
                var tempBullet = Pooler.instance.GetBullet(BulletType.PlayerSniper);
                tempBullet.GetComponent<PlayerBulletController>().Init(bulletOrigin.transform.position, Vector3.forward, damage,muzzleVelocity, bulletLifeTime);
                tempBullet.GetComponent<PlayerBulletController>().damage = damage;
            }
            else
            {
                var tempBullet = Pooler.instance.GetBullet(BulletType.PlayerSniper);
                tempBullet.GetComponent<PlayerBulletController>().Init(bulletOrigin2.transform.position, Vector3.forward, damage, muzzleVelocity, bulletLifeTime);
                tempBullet.GetComponent<PlayerBulletController>().damage = damage;
            }

            // Flipped after every shot, so the barrels strictly alternate starting with the first.
            ifFirstBarrel = !(ifFirstBarrel);

            MasterAudio.PlaySound(bulletFireSound, 1, null, 0f, null, false, false);
        }
    }
}
