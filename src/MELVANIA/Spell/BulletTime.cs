/*
 * Spell that slows the run through the run manager for a fixed time and tracks its own cooldown.
 * Init reads cooldown, slow duration (parameter1) and slow factor (parameter2) from the spell
 * data. CastSpell restarts the cooldown and starts the slow, and a delayed call ends it.
 */
using UnityEngine;

namespace MELVANIA.Spell
{
    public class BulletTime : SpellController
    {
        float slowDuration;
        float slowFactor;

        public override void Init(MELVANIA.SO.SpellDataSO spellData)
        {
            cooldown = spellData.cooldown;
            slowDuration = spellData.parameter1;
            slowFactor = spellData.parameter2;
            isActive = true;
        }

        public override void CastSpell()
        {
            cooldownLeft = cooldown;
            StartBulletTime();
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

        void StartBulletTime()
        {
            MELVANIA.Managers.RunManager.instance.StartBulletTime(slowFactor);
            // Invoke delays run in scaled time, so if the slow changes the time scale, the real
            // length of the effect changes with it.
            Invoke("EndBulletTime", slowDuration);
        }

        void EndBulletTime()
        {
            MELVANIA.Managers.RunManager.instance.EndBulletTime();
        }
    }
}
