using UnityEngine;
using DarkTonic.MasterAudio;
using MELVANIA.Enums;
using MELVANIA.Managers;
using MELVANIA.Misc;
using MELVANIA.SO;

namespace MELVANIA.Gun
{
    /// <summary>
    /// Base of every gun. Used as is, it is the plain main gun (assault gun, machine gun, laser
    /// canon): one PlayerBasic bullet straight ahead each time the cooldown elapses.
    /// </summary>
    public class GunController : MonoBehaviour
    {
        public MainGunType mainGunType;

        public float damage;
        public float range;
        public float muzzleVelocity;

        public Transform bulletOrigin;

        [SoundGroup]
        public string bulletFireSound;

        protected float cooldown;
        protected float cooldownTimer;
        protected float bulletLifeTime;
        protected bool isActive;

        /// <summary>
        /// Each stat is a percentage of the base gun; for example base damage 10 with a gun value
        /// of 150 gives 15. playerFireRate is a percentage too, so 100 leaves the rate unchanged.
        /// </summary>
        public virtual void Init(GunDataSO gunData, GunDataSO gunDataBase, float playerFireRate)
        {
            damage = gunDataBase.damage * (gunData.damage / 100f);
            range = gunDataBase.range * (gunData.range / 100f);
            muzzleVelocity = gunDataBase.muzzleVelocity * (gunData.muzzleVelocity / 100f);

            // Shots per second from the rates, so a base rate of 4 at 100 percent fires every
            // 0.25 seconds.
            float rate = gunDataBase.rate * (gunData.rate / 100f) * (playerFireRate / 100f);
            cooldown = 1f / rate;

            // A bullet lives just long enough to cover the range.
            bulletLifeTime = range / muzzleVelocity;

            cooldownTimer = 0f;
            isActive = true;
        }

        /// <summary>
        /// Stops firing and hides the gun; Init turns it on again.
        /// </summary>
        public void Disable()
        {
            isActive = false;
            gameObject.SetActive(false);
        }

        private void Update()
        {
            if (isActive)
            {
                // The player gun time scale stops the timer while paused.
                cooldownTimer += Time.deltaTime * RunManager.instance.playerGunTimeScale;
                if (cooldownTimer >= cooldown)
                {
                    Shoot();
                    cooldownTimer = 0;
                }
            }
        }

        protected virtual void Shoot()
        {
            var tempBullet = Pooler.instance.GetBullet(BulletType.PlayerBasic);
            tempBullet.GetComponent<PlayerBulletController>().Init(bulletOrigin.position, Vector3.forward, damage, muzzleVelocity, bulletLifeTime);

            MasterAudio.PlaySound(bulletFireSound, 1, null, 0f, null, false, false);
        }
    }
}
