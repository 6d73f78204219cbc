/*
 * Enemy that follows its formation slot like the base controller but also drops coins on
 * non-lethal bullet hits, besides the full drop on a player kill. Each frame it passes health to
 * the GUI, eases toward the leader's offset slot and sets the model height.
 */
using UnityEngine;
using MELVANIA.Gun;
using MELVANIA.Misc;
using MELVANIA.Managers;

namespace MELVANIA.Enemy
{
    public class EnemyCoinShipController : EnemyController
    {
        void Update()
        {
            if (enemyGUI != null)
            {
                enemyGUI.UpdateGUI(CurrentHealthPercentage, enemyModel);
            }

            transform.position = Vector3.Lerp(transform.position, formationLeader.transform.position + formationLeader.transform.right * offset, lerpFactor);
            transform.rotation = Quaternion.Slerp(transform.rotation, formationLeader.rotation, slerpFactor);

            if (isShip)
            {
                enemyModel.position = HelperFunctions.Grounded(transform.position) + Vector3.up * modelHeight;
            }
            else
            {
                enemyModel.position = transform.position + Vector3.up * modelHeight;
            }
        }

        public override void PlayerBulletHit(float damage)
        {
            currentHealth -= damage;
            DarkTonic.MasterAudio.MasterAudio.PlaySound(bulletImpactSound);

            // Only the killing hit reaches Death; every earlier bullet hit while alive calls
            // DropCoin. With health 30 and damage 10, the first two hits drop coins and the third
            // kills.
            if (currentHealth <= 0f && !isDead)
            {
                isDead = true;
                Death(true);
            }
            else if (!isDead)
            {
                enemyDropper.DropCoin();
            }
        }
    }
}
