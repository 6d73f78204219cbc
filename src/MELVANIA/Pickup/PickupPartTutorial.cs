/*
 * Tutorial crate. Its empty Update replaces the base movement, so the crate stays where it is
 * placed. On pickup it grants the same types as PickupPart but reports to the tutorial manager
 * instead of analytics.
 */
using UnityEngine;
using MELVANIA.Managers;
using MELVANIA.Enums;

namespace MELVANIA.Pickup
{
    public class PickupPartTutorial : PickupPart
    {
        void Update()
        {

        }

        public override void PickedUp()
        {

            if (mainGunType != 0)
            {
                RunManager.instance.playerController.playerGunAndSpellSwapper.NewMainGun(mainGunType);
            }

            if (sideGunType != 0)
            {
                RunManager.instance.playerController.playerGunAndSpellSwapper.NewSideGunType(sideGunType);
            }

            if (spellType != 0)
            {
                RunManager.instance.playerController.playerGunAndSpellSwapper.NewSpell(spellType);
            }

            // The tutorial is notified before the object is deactivated.
            TutorialManager.instance.CratePickedUp();

            DarkTonic.MasterAudio.MasterAudio.PlaySound(pickupSound);

            gameObject.SetActive(false);




        }
    }
}
