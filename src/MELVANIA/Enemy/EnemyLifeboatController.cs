/*
 * Enemy the player rescues by staying in contact. PlayerTouchIn starts a rescue from zero,
 * PlayerTouchOut stops it, and Update advances rescueAmount and shows it on the lifeboat GUI. When
 * the amount reaches 1, a human is scored as rescued, the tutorial is told if one is running, and
 * the lifeboat dies without player score or drops.
 */
using UnityEngine;
using MELVANIA.Gun;
using MELVANIA.Misc;
using MELVANIA.Managers;
using UnityEngine.UI;

namespace MELVANIA.Enemy
{
    public class EnemyLifeboatController : EnemyController
    {
        public float rescueSpeed = 2f;
        private float rescueAmount;
        private bool isRescuing;

        void Update()
        {
            // Requires enemyGUI to be an EnemyLifeboatGUI; with any other GUI type the as-cast
            // gives null.
            if (enemyGUI != null)
            {
                (enemyGUI as EnemyLifeboatGUI).UpdateRescueGUI(rescueAmount);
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

            if(isRescuing)
            {
                // With rescueSpeed 2 and time scale 1 the amount goes from 0 to 1 in half a
                // second; leaving and re-entering restarts from zero, since PlayerTouchIn resets
                // it.
                rescueAmount += rescueSpeed * RunManager.instance.rescueTimeScale * Time.deltaTime;

                if (rescueAmount >= 1f)
                {
                    RescueOver();
                }
            }
        }

        public override void PlayerTouchIn()
        {
            isRescuing = true;
            rescueAmount = 0f;

        }

        public override void PlayerTouchOut()
        {
            isRescuing = false;
        }

        public void RescueOver()
        {
            if(RunManager.instance.inTutorial)
            {
                TutorialManager.instance.RescueOver();
            }

            ScoreManager.instance.HumanRescued();
            Death(false);
        }
    }
}
