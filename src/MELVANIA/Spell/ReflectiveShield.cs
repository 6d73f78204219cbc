/*
 * Spell that raises a reflecting shield for a fixed time. Init reads cooldown and duration
 * (parameter1). CastSpell restarts the cooldown, enables the collider and model, schedules
 * EndReflectiveShield after the duration and plays the sound. In this class only the timer ends
 * the shield.
 */
using UnityEngine;
using MELVANIA.Interface;
using DarkTonic.MasterAudio;

namespace MELVANIA.Spell
{
    public class ReflectiveShield : SpellController, IEnemyBulletReflect
    {
        float duration;

        public Collider shieldCollider;
        public GameObject shieldModel;
        [SoundGroup] public string reflectiveshieldsound;

        public override void Init(MELVANIA.SO.SpellDataSO spellData)
        {
            cooldown = spellData.cooldown;
            duration = spellData.parameter1;

            isActive = true;
        }

        public override void CastSpell()
        {
            cooldownLeft = cooldown;
            StartReflectiveShield();
        }

        // Start is called before the first frame update
        void Start()
        {
        }

        // Update is called once per frame
        void Update()
        {
            if(cooldownLeft > 0)
            {
                cooldownLeft -= Time.deltaTime;
            }

            if (shieldModel.activeInHierarchy)
            {
                // Resets world rotation to identity each frame so the model does not turn with its
                // parent.
                shieldModel.transform.rotation = Quaternion.Euler(0f, 0f, 0f);
            }
        }

        void StartReflectiveShield()
        {
            shieldCollider.enabled = true;
            shieldModel.SetActive(true);
            // The delay runs in scaled time, so time-scale changes alter the shield's real length.
            Invoke("EndReflectiveShield", duration);
            DarkTonic.MasterAudio.MasterAudio.PlaySound(reflectiveshieldsound);
        }

        void EndReflectiveShield()
        {
            shieldCollider.enabled = false;
            shieldModel.SetActive(false);
        }
    }
}
