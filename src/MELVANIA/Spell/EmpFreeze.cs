/*
 * Spell that triggers the run manager's EMP freeze for a fixed duration and tracks its own
 * cooldown. Init reads cooldown and freeze duration (parameter1). CastSpell restarts the cooldown,
 * starts the freeze, schedules EndEmpFreeze after the duration and plays the sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;

namespace MELVANIA.Spell
{
    public class EmpFreeze : SpellController
    {
        float freezeDuration;
        [SoundGroup] public string EmpFreezeSound;

        public override void Init(MELVANIA.SO.SpellDataSO spellData)
        {
            cooldown = spellData.cooldown;
            freezeDuration = spellData.parameter1;
            isActive = true;
        }

        public override void CastSpell()
        {
            cooldownLeft = cooldown;
            StartEmpFreeze();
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

        protected void StartEmpFreeze()
        {
            MELVANIA.Managers.RunManager.instance.StartEmpFree();
            // The delay runs in scaled time, so changes to the time scale stretch or shorten the
            // freeze.
            Invoke("EndEmpFreeze", freezeDuration);
            DarkTonic.MasterAudio.MasterAudio.PlaySound(EmpFreezeSound);
        }

        protected void EndEmpFreeze()
        {
            MELVANIA.Managers.RunManager.instance.EndEmpFreeze();
        }
    }
}
