/*
 * A bomb that counts down by resizing its crosshair. Init derives a per-second scale rate from the
 * scale fields, and Update applies it each frame, scaled by the enemy bullet time scale. Once the
 * scale drops below endScale, the bomb explodes and is deactivated through Death. The explosion
 * shows a pooled effect and damages one target found by an overlap sphere on playerLayer.
 */
using UnityEngine;
using MELVANIA.Enums;
using MELVANIA.Misc;
using MELVANIA.Managers;
using MELVANIA.Interface;

namespace MELVANIA.Gun
{
    public class EnemyDropBombController : EnemyBulletController
    {
        public float explosionRadius;
        public LayerMask playerLayer;
        private Collider[] hits;

        public Transform crosshair;

        public float startingScale;
        public float endScale;
        public float flightTime;

        private float scaledSpeed;

        private float currentScale;

        public override void Init(Vector3 position, Vector3 direction, float _damage, float _speed, float _bulletLifeTime)
        {
            base.Init(position, direction, _damage, _speed, _bulletLifeTime);
            // Replaces the facing set by base Init, so the bomb keeps identity rotation.
            transform.rotation = Quaternion.identity;
            // A fixed buffer, so the overlap query in DropBombExplode sees at most five colliders.
            hits = new Collider[5];

            currentScale = startingScale;

            // Scale change per second: startingScale 3, endScale 1 and flightTime 2 give -1 per
            // second. A flightTime of 0 makes this float division infinite, or NaN if the two
            // scales are equal.
            scaledSpeed = (endScale - startingScale) / flightTime;
        }

        private void Update()
        {
            currentScale += scaledSpeed * Time.deltaTime * RunManager.instance.enemyBulletTimeScale;

            // Explodes on the first frame the scale is under endScale; with the numbers above and
            // a time scale of 1, that is just after two seconds. The lifetime Invoke scheduled in
            // base Init can still end the bomb first.
            if (currentScale < endScale)
            {
                DropBombExplode();
                Death();
            }

            crosshair.localScale = new Vector3(currentScale, currentScale, currentScale);
        }
        private void DropBombExplode()
        {
            GameObject explosion = Pooler.instance.GetExplosion(ExplosionType.RocketExplosion);
            explosion.transform.position = HelperFunctions.High(transform.position);
            // The effect is 1.75 times the damage radius on each axis.
            explosion.transform.localScale = new Vector3(explosionRadius * 1.75f, explosionRadius * 1.75f, explosionRadius * 1.75f);

            int count = Physics.OverlapSphereNonAlloc(HelperFunctions.Grounded(transform.position), explosionRadius, hits, playerLayer);

            if (count > 0)
            {
                for (int i = 0; i < count; i++)
                {
                    if (HelperFunctions.HasComponent<IEnemyRocketHittable>(hits[i]))
                    {
                        hits[i].GetComponent<IEnemyRocketHittable>().EnemyRocketHit(damage);
                        // Only the first hittable collider in the results takes damage.
                        break;
                    }
                }
            }
        }
    }
}
