/*
 * Spell whose Init copies the cooldown and parameter1, stores the latter as friendsCount, and
 * marks itself active. Casting does only what the base SpellController does.
 */
using UnityEngine;
using MELVANIA.SO;

namespace MELVANIA.Spell
{
    public class AirStrike : SpellController
    {
        private float friendsCount;

        public override void Init(SpellDataSO spellData)
        {
            cooldown = spellData.cooldown;
            friendsCount = spellData.parameter1;
            isActive = true;
        }

        public override void CastSpell()
        {
            base.CastSpell();


        }

        void Start()
        {

        }

        void Update()
        {

        }
    }
}
