using UnityEngine;
using MELVANIA.Interface;
using MELVANIA.Managers;

namespace MELVANIA.Gun
{
    /// <summary>
    /// Player bullet: flies along its movement direction and damages the first IPlayerBulletHit it
    /// touches, then goes back to the pool.
    /// </summary>
    public class PlayerBulletController : BulletController
    {
        private void Update()
        {
            // A player bullet time scale of 0 holds every player bullet in place.
            transform.position += movementDirection * speed * Time.deltaTime * RunManager.instance.playerBulletTimeScale;
        }

        private void OnTriggerEnter(Collider col)
        {
            // A bullet already back in the pool hits nothing more this frame.
            if (!gameObject.activeSelf)
            {
                return;
            }

            if (col.HasComponent<IPlayerBulletHit>())
            {
                col.GetComponent<IPlayerBulletHit>().PlayerBulletHit(damage);
                Death();
            }
        }
    }
}
