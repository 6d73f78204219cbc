/*
 * Core formation enemy. Init places it in a slot beside a leader transform, resets health,
 * initializes its guns from the run's gun data and reports its difficulty to the spawner. Update
 * then eases it toward that slot every frame. Each hit method subtracts health and sends the first
 * lethal hit to Death. Death scores, drops loot, disables guns, reports to the spawner and
 * destroys the object, and the isDead flag limits it to one call.
 */
using System.Collections.Generic;
using MELVANIA.Gun;
using UnityEngine;

namespace MELVANIA.Enemy
{
    public class EnemyController : MonoBehaviour
    {
        public Enums.EnemyType enemyType;
        public SO.EnemyDataSO enemyData;
        public float baseEnemyDifficultyRating;
        /// <summary>
        /// Set in Init from the spawner and passed back unchanged in Death, so the spawner receives
        /// the same value on spawn and on removal.
        /// </summary>
        protected float adjustedEnemyDifficultyRating;
        public float maxHealth;
        /// <summary>
        /// Reset to maxHealth in Init; hits subtract without clamping, so it can go below zero.
        /// </summary>
        protected float currentHealth;
        
        public float melleReturnDamage = 4f;
        public EnemyGUI enemyGUI;

        public float speed = 4f;

        public List<GameObject> preferredFormations = new List<GameObject>();
        public List<int> preferredSplineIndices = new List<int>();

        /// <summary>
        /// Leader transform and sideways slot offset, set only in Init; Update reads
        /// formationLeader every frame, so Init must run before the first Update.
        /// </summary>
        protected Transform formationLeader;
        protected float offset;
        public float formationVerticalOffset = 0.5f;
        public float formationHorizontalOffset = 1.2f;
        public float bankDamping = 20f;
        public List<EnemyGunController> guns;

        /// <summary>
        /// Fractions applied once per frame without Time.deltaTime; 0.1 closes 10 percent of the
        /// remaining gap each frame.
        /// </summary>
        public float lerpFactor;
        public float slerpFactor;

        /// <summary>
        /// Lets Death run once even when several hits, or a hit and the leader's end signal, arrive
        /// before the object is gone.
        /// </summary>
        protected bool isDead;

        public Transform enemyModel;
        /// <summary>
        /// Measured in Init as the model's distance from the root, then reused in Update as a fixed
        /// upward offset.
        /// </summary>
        protected float modelHeight;

        public bool isShip;

        [DarkTonic.MasterAudio.SoundGroup]
        public string bulletImpactSound;

        public EnemyDropper enemyDropper;

        public float CurrentHealth
        {
            get { return currentHealth; }
        }

        public float CurrentHealthPercentage
        {
            // Gives 0 to 100 while health is between zero and max, e.g. 30 of 120 gives 25;
            // overkill makes it negative.
            get { return (currentHealth / maxHealth) * 100f; }
        }

        public virtual void Init(Transform _formationLeader, float _offset, float formationDifficultyRating)
        {
            currentHealth = maxHealth;

            if(enemyGUI != null)
            {
                enemyGUI.Init();
            }
            
            formationLeader = _formationLeader;
            offset = _offset;
            // Snaps to the slot at once, so the first Lerp in Update starts from the slot rather
            // than the prefab's placement.
            transform.position = formationLeader.position + formationLeader.right * offset;
            transform.rotation = formationLeader.rotation;
            for (int i = 0; i < guns.Count; i++)
            {
                guns[i].Init(Managers.RunManager.instance.masterSO.guns.gunDatas[guns[i].gunIndex], 
                    Managers.RunManager.instance.masterSO.guns.gunDatas[0], 100f);
            }

            isDead = false;

            // The spawner combines the base and formation ratings; EnemySpawn reports the result,
            // and Death later reports the same value through EnemyDeath.
            adjustedEnemyDifficultyRating = Managers.Spawner.instance.GetAdjustedRating(baseEnemyDifficultyRating, formationDifficultyRating);
            Managers.Spawner.instance.EnemySpawn(adjustedEnemyDifficultyRating);

            // Taken after the root moved to the slot; this straight-line distance is later used as
            // a purely vertical height.
            modelHeight = Vector3.Distance(transform.position, enemyModel.position);
        }

        void Update()
        {
            if(enemyGUI != null)
            {
                enemyGUI.UpdateGUI(CurrentHealthPercentage, enemyModel);
            }
            
            // Target is the leader's position moved along its right axis by offset; a negative
            // offset puts the enemy on the leader's left.
            transform.position = Vector3.Lerp(transform.position, formationLeader.transform.position + formationLeader.transform.right * offset, lerpFactor);
            transform.rotation = Quaternion.Slerp(transform.rotation, formationLeader.rotation, slerpFactor);
            
            if(isShip)
            {
                // Ships hold the height above the point HelperFunctions.Grounded returns, others
                // above the root itself.
                enemyModel.position = HelperFunctions.Grounded(transform.position) + Vector3.up * modelHeight;
            }
            else
            {
                enemyModel.position = transform.position + Vector3.up * modelHeight;
            }
        }

        public virtual void PlayerBulletHit(float damage)
        {
            currentHealth -= damage;
            DarkTonic.MasterAudio.MasterAudio.PlaySound(bulletImpactSound);

            // Health can be at or below zero for more than one hit before destruction; isDead lets
            // only the first reach Death.
            if (currentHealth <= 0f && !isDead)
            {
                isDead = true;
                Death(true);
            }
        }


        /// <summary>
        /// Ends the enemy without score or drops, because byPlayer is false.
        /// </summary>
        public void FormationLeaderDeathListener()
        {
            if (!isDead)
            {
                isDead = true;
                Death(false);
            }
        }

        public virtual void Death(bool byPlayer)
        {
            // Only player kills score and drop loot; every death disables guns and reports to the
            // spawner.
            if(byPlayer)
            {
                Managers.ScoreManager.instance.EnemyDeath();
                enemyDropper.Drop();
            }

            for (int i = 0; i < guns.Count; i++)
            {
                guns[i].Disable();
            }

            Managers.Spawner.instance.EnemyDeath(adjustedEnemyDifficultyRating);

            Destroy(gameObject);
        }

        /// <summary>
        /// Laser, grenade, flame, rocket and EMP hits repeat this health and death check but play
        /// no impact sound and cannot be overridden.
        /// </summary>
        public void LaserHit(float damage)
        {
            currentHealth -= damage;
            

            if (currentHealth <= 0f && !isDead)
            {
                isDead = true;
                Death(true);
            }
        }

        public void GrenadeHit(float damage)
        {
            
            currentHealth -= damage;
            

            if (currentHealth <= 0f && !isDead)
            {
                isDead = true;
                Death(true);
            }
        }

        public void FlameHit(float damage)
        {
            currentHealth -= damage;
            

            if (currentHealth <= 0f && !isDead)
            {
                isDead = true;
                Death(true);
            }
        }

        public void RocketHit(float damage)
        {
            
            currentHealth -= damage;
            

            if (currentHealth <= 0f && !isDead)
            {
                isDead = true;
                Death(true);
            }
        }

        public void EmpBlastHit(float damage)
        {
            currentHealth -= damage;
            
            if (currentHealth <= 0f && !isDead)
            {
                isDead = true;
                Death(true);
            }
        }


        public virtual void PlayerMelleHit(float damage)
        {
            currentHealth -= damage;
            // Return damage goes to the player on every melee hit, including the killing one, and
            // before the death check.
            PlayerMelleReturn(melleReturnDamage);

            if (currentHealth <= 0f && !isDead)
            {
                isDead = true;
                Death(true);
            }
        }

        /// <summary>
        /// One overload takes the damage from the caller, the other uses melleReturnDamage; the
        /// island triggers call the parameterless one.
        /// </summary>
        public virtual void PlayerMelleReturn(float damage)
        {
            Managers.RunManager.instance.playerController.MelleReturnDamage(damage);
        }

        public virtual void PlayerMelleReturn()
        {
            Managers.RunManager.instance.playerController.MelleReturnDamage(melleReturnDamage);
        }

        /// <summary>
        /// Empty by default; the lifeboat overrides both to start and stop a rescue.
        /// </summary>
        public virtual void PlayerTouchIn()
        {

        }

        public virtual void PlayerTouchOut()
        {

        }
    }
}
