/*
 * Health pickup. On pickup it hands its stored amount to the player controller, which caps health
 * at the maximum. It then deactivates itself, plays its sound and counts the pickup for analytics.
 */
using UnityEngine;
using MELVANIA.Managers;

namespace MELVANIA.Pickup
{
    public class PickupHealth : PickupBase, Interface.IPickable
    {
        private int healthAmount;

        public override void Expired()
        {
        }

        public override void Init(int value)
        {
            healthAmount = value;
        }

        public override void PickedUp()
        {
            RunManager.instance.playerController.PickedHealth(healthAmount);

            gameObject.SetActive(false);

            DarkTonic.MasterAudio.MasterAudio.PlaySound(pickupSound);
            AnalyticsManager.instance.runHealthPicked++;
        }
    }
}
