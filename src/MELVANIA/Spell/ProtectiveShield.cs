/*
 * Spell that raises a shield absorbing a fixed amount of enemy bullet damage. Init reads cooldown,
 * absorbed damage (parameter1) and duration (parameter2). CastSpell restarts the cooldown, enables
 * the collider and model, and refills the damage pool. Hits arrive through EnemyBulletHit, and the
 * shield drops once the pool is used up.
 */
using UnityEngine;
using MELVANIA.Interface;
using DarkTonic.MasterAudio;

namespace MELVANIA.Spell
{
    public class ProtectiveShield : SpellController, IEnemyBulletHit
    {
        float damageAbsorbed;
        float damageLeft;
        float duration;

        public Collider shieldCollider;
        public GameObject shieldModel;
        [SoundGroup] public string protectiveshieldsound;

        public override void Init(MELVANIA.SO.SpellDataSO spellData)
        {
            cooldown = spellData.cooldown;
            damageAbsorbed = spellData.parameter1;
            duration = spellData.parameter2;
            isActive = true;
        }

        public override void CastSpell()
        {
            cooldownLeft = cooldown;
            StartProtectiveShield();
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

            if (shieldModel.activeInHierarchy)
            {
                // Overwrites world rotation each frame so the model keeps a fixed 90° tilt on X
                // however the parent turns.
                shieldModel.transform.rotation = Quaternion.Euler(90f, 0f, 0f);
            }
        }

        void StartProtectiveShield()
        {
            shieldCollider.enabled = true;
            shieldModel.SetActive(true);

            // Recasting while the shield is up refills the pool to full instead of adding to it.
            damageLeft = damageAbsorbed;

            DarkTonic.MasterAudio.MasterAudio.PlaySound(protectiveshieldsound);
        }

        void EndProtectiveShield()
        {
            shieldCollider.enabled = false;
            shieldModel.SetActive(false);
        }

        public void EnemyBulletHit(float damage)
        {
            // With 50 absorbed, hits of 20, 20 and 15 leave 30, 10, then -5, so the third hit ends
            // the shield; the excess goes nowhere.
            damageLeft -= damage;
            if(damageLeft <= 0)
            {
                EndProtectiveShield();
            }
        }
    }
}
