/*
 * Each cooldown fires two bullets straight along Vector3.forward with the same damage, speed and
 * lifetime. One is a pooled SMG bullet from bulletOrigin and the other a basic bullet from
 * bulletOrigin2.
 */
using MELVANIA.Enums;
using UnityEngine;
using DarkTonic.MasterAudio;
using MELVANIA.Misc;


namespace MELVANIA.Gun
{
    public class SideGunController : GunController
    {
        public Transform bulletOrigin2;
        public SideGunType sideGunType;

        private void Update()
        {
            if (isActive)
            {
                // The timer is scaled by the run's gun time scale and reset to 0 on firing, so at
                // most one pair fires per frame.
                cooldownTimer += Time.deltaTime * Managers.RunManager.instance.playerGunTimeScale;
                if (cooldownTimer >= cooldown)
                {
                    Shoot();
                    cooldownTimer = 0;
                }
            }
        }

        protected override void Shoot()
        {
            var tempBullet = Pooler.instance.GetBullet(BulletType.PlayerSMG);
            tempBullet.GetComponent<PlayerBulletController>().Init(bulletOrigin.transform.position, Vector3.forward, damage, muzzleVelocity, bulletLifeTime);


            tempBullet = Pooler.instance.GetBullet(BulletType.PlayerBasic);
            tempBullet.GetComponent<PlayerBulletController>().Init(bulletOrigin2.transform.position, Vector3.forward, damage, muzzleVelocity, bulletLifeTime);
            MasterAudio.PlaySound(bulletFireSound, 1, null, 0f, null, false, false);
        }
    }
}
