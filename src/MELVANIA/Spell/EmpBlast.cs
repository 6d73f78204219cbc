/*
 * Spell that releases an expanding damage sphere at the caster's position. Init takes cooldown,
 * damage (parameter1) and expansion rate (parameter2). CastSpell restarts the cooldown, takes a
 * blast object from the pooler, places it at this transform, passes damage and rate to its
 * EmpBlastController, then plays the blast sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

namespace MELVANIA.Spell
{
    public class EmpBlast : SpellController
    {
        float damage;
        float expansionRate;
        public GameObject empBlastPrefab;
        [SoundGroup] public string empBlastSound;

        public override void Init(MELVANIA.SO.SpellDataSO spellData)
        {
            cooldown = spellData.cooldown;
            damage = spellData.parameter1;
            expansionRate = spellData.parameter2;
            isActive = true;
        }

        public override void CastSpell()
        {
            cooldownLeft = cooldown;
            StartEmpBlast();
        }

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            if (cooldownLeft > 0)
            {
                cooldownLeft -= Time.deltaTime;
            }
        }

        void StartEmpBlast()
        {
            GameObject empBlast = MELVANIA.Misc.Pooler.instance.GetEmpBlast();
            empBlast.transform.position = transform.position;
            // Init also resets the radius, so a reused pooled blast starts small again.
            empBlast.GetComponent<EmpBlastController>().Init(damage, expansionRate);

            DarkTonic.MasterAudio.MasterAudio.PlaySound(empBlastSound);
        }

        void EndEmpBlast()
        {
        }
    }
}
