/*
 * Moves an enemy bullet along its forward axis each frame, scaled by RunManager's
 * enemyBulletTimeScale. On a trigger contact, an object with IEnemyBulletHit takes the damage and
 * ends the bullet, and an object with IEnemyBulletReflect turns it.
 */
using UnityEngine;
using MELVANIA.Enums;
using MELVANIA.Interface;
using MELVANIA.Managers;
using MELVANIA.Misc;

namespace MELVANIA.Gun
{
    public class EnemyBulletController : BulletController
    {
        private void Update()
        {
            transform.position += transform.forward * speed * Time.deltaTime * MELVANIA.Managers.RunManager.instance.enemyBulletTimeScale;
        }

        private void OnTriggerEnter(Collider col)
        {
            if (HelperFunctions.HasComponent<IEnemyBulletHit>(col))
            {
                col.GetComponent<IEnemyBulletHit>().EnemyBulletHit(damage);
                Death();
            }

            if(HelperFunctions.HasComponent<IEnemyBulletReflect>(col))
            {
                // Reflects forward about the direction from the collider's center to the bullet:
                // forward (0,0,1) with dir (0,0,-1) becomes (0,0,-1). Both checks run, so a
                // collider with both interfaces deals damage and also deflects.
                Vector3 dir = (transform.position - col.transform.position).normalized;
                transform.forward = Vector3.Reflect(transform.forward, dir);
            }
        }
    }
}
