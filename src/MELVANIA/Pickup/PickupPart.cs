/*
 * Crate pickup carrying a main gun, side gun or spell type, where value 0 of each enum means none.
 * PartInit picks the crate's icon and texture. PickedUp hands every non-zero type to the player's
 * swapper, then deactivates the crate, plays the sound and counts the pickup for analytics.
 */
using UnityEngine;
using MELVANIA.Managers;
using MELVANIA.Enums;

namespace MELVANIA.Pickup
{
    public class PickupPart : PickupBase, Interface.IPickable
    {

        protected MainGunType mainGunType;
        protected SideGunType sideGunType;
        protected SpellType spellType;
        /// <summary>
        /// These arrays are indexed directly by enum value, so each needs one more entry than the
        /// highest value used; type 3 needs a length of 4.
        /// </summary>
        public Sprite[] mainGunIcons;
        public Sprite[] sideGunIcons;
        public Sprite[] spellIcons;
        public Texture mainGunCrateTex;
        public Texture sideGunCrateTex;
        public Texture spellCrateTex;

        public Renderer crateRenderer;
        public SpriteRenderer spriteRenderer;

        public override void Expired()
        {

        }

        public void PartInit(MainGunType _mainGunType, SideGunType _sideGunType, SpellType _spellType)
        {
            mainGunType = _mainGunType;
            sideGunType = _sideGunType;
            spellType = _spellType;

            // The checks run in order, so when several types are non-zero the spell's icon and
            // texture win over the side gun's, which win over the main gun's.
            if (mainGunType != 0)
            {
                spriteRenderer.sprite = mainGunIcons[(int)mainGunType];
                // Renderer.material gives this renderer its own material instance, so only this
                // crate's texture changes.
                crateRenderer.material.mainTexture = mainGunCrateTex;
            }
            if (sideGunType != 0)
            {
                spriteRenderer.sprite = sideGunIcons[(int)sideGunType];
                crateRenderer.material.mainTexture = sideGunCrateTex;
            }

            if (spellType != 0)
            {
                spriteRenderer.sprite = spellIcons[(int)spellType];
                crateRenderer.material.mainTexture = spellCrateTex;
            }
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

            gameObject.SetActive(false);

            DarkTonic.MasterAudio.MasterAudio.PlaySound(pickupSound);
            AnalyticsManager.instance.runPickupsPicked++;
        }

    }
}
