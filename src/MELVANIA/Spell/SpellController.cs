/*
 * Base for spells: holds cooldown state, the icon and the type. Subclasses override Init to read
 * their parameters and CastSpell to act.
 */
using UnityEngine;
using MELVANIA.Enums;

namespace MELVANIA.Spell
{
    public class SpellController : MonoBehaviour
    {

        protected float cooldown;
        /// <summary>
        /// Public so the spell UI can read the seconds left; subclasses count it down in Update.
        /// </summary>
        public float cooldownLeft;
        protected bool isActive;

        public Sprite spellIcon;

        public SpellType spellType;

        public virtual void Init(MELVANIA.SO.SpellDataSO spellData)
        {
            cooldown = spellData.cooldown;
        }

        public virtual void CastSpell()
        {
        }

    }
}
