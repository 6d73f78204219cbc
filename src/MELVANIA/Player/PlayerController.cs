/*
 * Player ship state. Init derives the stats from a base ship and a variant's percentages, then
 * passes them to the GUI, movement and weapon swapper. Every hit source funnels into PlayerHit.
 * PlayerHit lowers health unless revival mode is on, ends the kill streak, and reports death at
 * zero unless god mode is set. Revive restores full health at the origin and starts a timed
 * revival mode, which Update counts down only while the run is active and unpaused. Triggers
 * forward melee damage and touch enter/exit to the colliders they meet.
 */
using UnityEngine;
using MELVANIA.Managers;
using MELVANIA.Interface;
using MELVANIA.SO;
using MELVANIA.Gun;
using MELVANIA.Enums;
namespace MELVANIA.Player
{
    public class PlayerController : MonoBehaviour, IEnemyBulletHit, IEnemyRocketHittable, IEnemyLaserHittable, IEnemyDropBombHittable
    {
        public PlayerGUI playerGUI;
        public PlayerMovement playerMovement;
        public PlayerGunAndSpellSwapper playerGunAndSpellSwapper;
        public Renderer playerRenderer;

        public bool isGodMode;

        /// <summary>
        /// While this is true, PlayerHit skips damage. Revive sets it, and it clears after
        /// revivalModeDuration seconds of unpaused run time.
        /// </summary>
        private bool inRevivalMode = false;
        public float revivalModeDuration;
        private float revivalModeTimer;

        private float healthMax;
        private float healthCurrent;
        private float speed;
        private float fireRate;
        private float rescueSpeed;
        private float luck;
        private float melleDamage;

        public float HealthPercentage
        {
            get
            {
                // For example, 30 of 120 health gives 25. healthMax stays 0 until ShipInit runs.
                return (healthCurrent / healthMax) * 100f;
            }

        }

        public void Init(ShipDataSO shipDataBase, ShipDataSO shipData, GunDataCollectionSO gunsData, SpellDataCollectionSO spellDatas)
        {

            ShipInit(shipDataBase, shipData, gunsData, spellDatas);

            transform.position = Vector3.zero;
        }

        /// <summary>
        /// Unlike Revive, this does not start revival mode.
        /// </summary>
        public void Restart()
        {
            transform.position = Vector3.zero;
            healthCurrent = healthMax;
        }

        private void Update()
        {
            if (RunManager.instance.inRun)
            {
                // The bar keeps refreshing during the run even while paused.
                playerGUI.UpdateGUI(HealthPercentage);
            }

            if (RunManager.instance.inRun && !RunManager.instance.paused)
            {
                if (inRevivalMode)
                {
                    revivalModeTimer += Time.deltaTime;
                    if (revivalModeTimer > revivalModeDuration)
                    {
                        inRevivalMode = false;
                        revivalModeTimer = 0f;
                    }
                }
            }

        }

        private void ShipInit(ShipDataSO shipDataBase, ShipDataSO shipData, GunDataCollectionSO gunsData, SpellDataCollectionSO spellDatas)
        {
            // Variant stats are percentages of the base: base health 200 and variant health 150
            // give 300. fireRate alone is taken from the variant without scaling.
            healthMax = shipDataBase.health * (shipData.health / 100f);
            healthCurrent = healthMax;
            // This must run before Update calls UpdateGUI, because it caches the bar's full width.
            playerGUI.Init();

            speed = shipDataBase.speed * (shipData.speed / 100f);
            playerMovement.Init(speed);

            fireRate = shipData.fireRate;
            playerGunAndSpellSwapper.Init(fireRate, shipData.initialMainGun, shipData.initialSideGun, gunsData, shipData.initialSpell1, shipData.initialSpell2, spellDatas);

            rescueSpeed = shipDataBase.rescueSpeed * (shipData.rescueSpeed / 100f);
            luck = shipDataBase.luck * (shipData.luck / 100f);
            melleDamage = shipDataBase.melleDamage * (shipData.melleDamage / 100f);

            playerRenderer.material.mainTexture = shipData.texture;
        }

        public void EnemyBulletHit(float damage)
        {
            PlayerHit(damage);
        }

        public void PickedHealth(float value)
        {
            // Health is capped at healthMax, so any excess from a large pickup is dropped.
            healthCurrent += value;

            if (healthCurrent > healthMax)
            {
                healthCurrent = healthMax;
            }
        }

        public void Revive()
        {
            revivalModeTimer = 0;
            inRevivalMode = true;

            healthCurrent = healthMax;
            transform.position = Vector3.zero;
        }

        public void CastSpell(bool ifFirst)
        {
            if (ifFirst)
            {
                playerGunAndSpellSwapper.currentSpell1.CastSpell();
            }
            else
            {
                playerGunAndSpellSwapper.currentSpell2.CastSpell();
            }

            if (RunManager.instance.inTutorial)
            {
                TutorialManager.instance.SpellCasted();
            }
        }

        private void PlayerDeath()
        {
            // With god mode on, health stays at 0 and each later hit repeats the death check
            // without ending the run.
            if (isGodMode == false)
            {
                RunManager.instance.PlayerDeath();
            }

        }

        private void OnTriggerEnter(Collider col)
        {
            // A melee-hittable collider receives melleDamage, the variant-scaled value set in
            // ShipInit.
            if (col.HasComponent<IPlayerMelleHittable>())
            {
                col.GetComponent<IPlayerMelleHittable>().PlayerMelleHit(melleDamage);
            }

            if (col.HasComponent<IPlayerTouchable>())
            {
                col.GetComponent<IPlayerTouchable>().PlayerTouchIn();
            }
        }

        private void OnTriggerExit(Collider col)
        {
            if (col.HasComponent<IPlayerTouchable>())
            {
                col.GetComponent<IPlayerTouchable>().PlayerTouchOut();
            }

        }

        public void EnemyRocketHit(float damage)
        {
            PlayerHit(damage);
        }

        public void EnemyLaserHit(float damage)
        {
            PlayerHit(damage);
        }

        public void EnemyDropBombHit(float damage)
        {
            PlayerHit(damage);
        }

        /// <summary>
        /// Damage returned from a melee hit counts like any other hit, including revival-mode
        /// protection.
        /// </summary>
        public void MelleReturnDamage(float damage)
        {
            PlayerHit(damage);
        }

        private void PlayerHit(float damage)
        {
            if (inRevivalMode == false)
            {
                healthCurrent -= damage;
                GameGUIManager.instance.PlayerHurt();
            }

            // The kill streak ends on every hit, even one absorbed by revival mode.
            ScoreManager.instance.KillStreakEnded();

            // Health is floored at 0, so the percentage reads 0 rather than going negative.
            if (healthCurrent <= 0)
            {
                healthCurrent = 0;
                PlayerDeath();
            }
        }


    }
}
