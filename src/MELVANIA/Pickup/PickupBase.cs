/*
 * Base pickup behaviour. Subclasses override Init, PickedUp and Expired. Unless a subclass defines
 * its own Update, this one slides the object along world z, scaled by the run's pickup time scale,
 * and deactivates it once it passes z -8. The four-argument Init turns a drift angle into a
 * direction that drifting subclasses read.
 */
using UnityEngine;
using MELVANIA.Managers;
using DarkTonic.MasterAudio;

namespace MELVANIA.Pickup
{
    public class PickupBase : MonoBehaviour, Interface.IPickable
    {
        public float movementSpeed;
        public float initialDriftAngle;
        public float initialDriftDuration;
        public float initialDriftSpeed;
        protected float initialDriftTimer;
        protected Vector3 driftDirection;
        protected bool isDrifting = true;

        [SoundGroup]
        public string pickupSound;

        public virtual void Expired()
        {
        }

        public virtual void Init()
        {
        }

        public virtual void Init(int value)
        {
        }

        public virtual void Init(int value, float _initialDriftAngle, float _initialDriftDuration, float _initialDriftSpeed)
        {
            initialDriftAngle = _initialDriftAngle;
            initialDriftDuration = _initialDriftDuration;
            initialDriftSpeed = _initialDriftSpeed;

            // The angle is in degrees, measured from +z toward +x: 0 gives (0,0,1) and 90 gives
            // (1,0,0).
            driftDirection = new Vector3(Mathf.Sin(initialDriftAngle * Mathf.Deg2Rad), 0, Mathf.Cos(initialDriftAngle * Mathf.Deg2Rad));

        }

        public virtual void PickedUp()
        {

        }

        private void Update()
        {
            transform.position += Vector3.forward * movementSpeed * Time.deltaTime * RunManager.instance.pickupMovementTimeScale;

            // Only a negative movementSpeed carries the pickup down to this cutoff.
            if (transform.position.z < -8)
            {
                gameObject.SetActive(false);
            }
        }


    }
}
