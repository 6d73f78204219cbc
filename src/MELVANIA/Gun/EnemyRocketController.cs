using UnityEngine;
using MELVANIA.Enums;
using MELVANIA.Interface;
using MELVANIA.Managers;
using MELVANIA.Misc;

namespace MELVANIA.Gun
{
    /// <summary>
    /// Homing rocket: turns toward the player a little every frame and explodes like a mine when it
    /// reaches something rocket-hittable.
    /// </summary>
    public class EnemyRocketController : EnemyBulletController
    {
        public float explosionRadius;
        public float slerpFactor;

        /// <summary>
        /// This hides the base Update, so the rocket steers before it moves forward.
        /// </summary>
        private void Update()
        {
            float timeScale = RunManager.instance.enemyBulletTimeScale;

            // Steering stays level: only the ground-plane direction to the player counts.
            Vector3 toPlayer = RunManager.instance.playerController.transform.position - transform.position;
            toPlayer.y = 0f;
            if (toPlayer.sqrMagnitude > 0.0001f)
            {
                transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(toPlayer, Vector3.up), slerpFactor * timeScale);
            }

            transform.position += transform.forward * speed * Time.deltaTime * timeScale;
        }

        private void OnTriggerEnter(Collider col)
        {
            if (!gameObject.activeSelf)
            {
                return;
            }

            if (col.HasComponent<IEnemyRocketHittable>())
            {
                RocketExplode();
                Death();
            }
        }

        /// <summary>
        /// Same blast as the mine: the effect is 1.75 times the radius, and the player takes the
        /// full damage anywhere strictly inside the radius.
        /// </summary>
        private void RocketExplode()
        {
            GameObject explosion = Pooler.instance.GetExplosion(ExplosionType.RocketExplosion);
            explosion.transform.position = HelperFunctions.High(transform.position);
            explosion.transform.localScale = new Vector3(explosionRadius * 1.75f, explosionRadius * 1.75f, explosionRadius * 1.75f);

            if (HelperFunctions.FindDistanceFromPlayer(transform.position) < explosionRadius)
            {
                RunManager.instance.playerController.EnemyRocketHit(damage);
            }
        }
    }
}
