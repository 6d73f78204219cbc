/*
 * Sets up a bullet drawn from the pool. Init places it, stores damage, speed and lifetime, turns
 * it to face the flattened direction, and schedules Death after the lifetime. Death deactivates
 * the bullet instead of destroying it, and the base Update moves nothing.
 */
using UnityEngine;
using MELVANIA.Enums;
using MELVANIA.Managers;

namespace MELVANIA.Gun
{
    public class BulletController : MonoBehaviour
    {
        public float damage;
        protected float speed;
        protected float bulletLifeTime;
        //only used in bullet controller not in enemy bullet controller
        protected Vector3 movementDirection;

        public virtual void Init(Vector3 position, Vector3 direction, float _damage, float _speed, float _bulletLifeTime)
        {
            transform.position = position;
            movementDirection = direction;

            damage = _damage;
            speed = _speed;
            bulletLifeTime = _bulletLifeTime;

            // Only the rotation uses the flattened vector; movementDirection keeps the original
            // one, vertical part included.
            direction = Vector3.ProjectOnPlane(direction, Vector3.up);
            transform.rotation = Quaternion.LookRotation(direction, Vector3.up);
            
            Invoke(nameof(Death), bulletLifeTime);
        }

        private void Update()
        {

        }

        protected virtual void Death()
        {
            // Clears the pending lifetime timer and any other Invoke on this component, so a
            // bullet that ends early carries no old timer into its next use.
            CancelInvoke();
            gameObject.SetActive(false);
        }

    }
}
