/*
 * Coin pickup that first drifts along its drift direction while also sliding along z, then only
 * slides. The drift speed is shaped by the drops manager's curve. Picking it up credits the score
 * manager with the coin amount. Its own Update replaces the base one.
 */
using UnityEngine;
using MELVANIA.Managers;

namespace MELVANIA.Pickup
{
    public class PickupCoin : PickupBase, Interface.IPickable
    {
        private int coinAmount;
        private float currentSpeed;

        public override void Expired()
        {
        }

        public override void Init(int value)
        {
            coinAmount = value;
        }

        public override void Init(int value, float initialDriftAngle, float initialDriftDuration, float initialDriftSpeed)
        {
            base.Init(value, initialDriftAngle, initialDriftDuration, initialDriftSpeed);
            coinAmount = value;

            isDrifting = true;
            // Resetting the timer makes each Init start a fresh drift from curve position 0.
            initialDriftTimer = 0;
        }

        private void Update()
        {
            if (isDrifting)
            {
                // The curve input is the elapsed fraction of the drift, then scaled by
                // initialDriftSpeed. For example, timer 0.25 of duration 0.5 samples the curve at
                // 0.5. The duration must be above zero because the timer is divided by it.
                currentSpeed = DropsManager.instance.dropDriftCurve.Evaluate(initialDriftTimer / initialDriftDuration) * initialDriftSpeed;

                transform.position += driftDirection * currentSpeed * Time.deltaTime * RunManager.instance.pickupMovementTimeScale;

                transform.position += Vector3.forward * movementSpeed * Time.deltaTime * RunManager.instance.pickupMovementTimeScale;

                initialDriftTimer += Time.deltaTime * RunManager.instance.pickupMovementTimeScale;

                if (initialDriftTimer > initialDriftDuration)
                {
                    initialDriftTimer = 0;
                    isDrifting = false;
                }
            }
            else
            {
                transform.position += Vector3.forward * movementSpeed * Time.deltaTime * RunManager.instance.pickupMovementTimeScale;

                // The despawn check only runs after drifting has ended.
                if (transform.position.z < -8)
                {
                    gameObject.SetActive(false);
                }
            }
        }

        public override void PickedUp()
        {
            ScoreManager.instance.CoinPicked(coinAmount);

            gameObject.SetActive(false);

            DarkTonic.MasterAudio.MasterAudio.PlaySound(pickupSound);
        }
    }
}
