/*
 * Moves a formation along a Curvy spline through its SplineController and releases up to three
 * followers when the path ends. Init must run before Update, because it fetches the controller and
 * stores the base speed. Update rescales that speed each frame by the run's enemy movement time
 * scale, so changing that scale slows or speeds the whole formation.
 */
using MELVANIA.Managers;
using FluffyUnderware.Curvy.Controllers;
using UnityEngine;

namespace MELVANIA.Enemy
{
    public class EnemyFormationLeader : MonoBehaviour
    {
        public EnemyController formationFollowerRight;
        public EnemyController formationFollowerCenter;
        public EnemyController formationFollowerLeft;

        private float normalSpeed;
        private SplineController splineController;

        void Start()
        {
        }

        public void Init(float speed, float bankDamping)
        {
            splineController = GetComponent<SplineController>();

            normalSpeed = speed;
            splineController.Speed = normalSpeed;
            splineController.DampingUp = bankDamping;
        }
        
        void Update()
        {
            splineController.Speed = normalSpeed * RunManager.instance.enemyMovementTimeScale;
        }

        /// <summary>
        /// Destroyed followers compare equal to null under Unity's equality and are skipped; live
        /// ones die without score or drops before the leader is destroyed.
        /// </summary>
        public void CurvyOnEndListener()
        {
            if (formationFollowerRight != null)
            {
                formationFollowerRight.FormationLeaderDeathListener();
            }
            if (formationFollowerCenter != null)
            {
                formationFollowerCenter.FormationLeaderDeathListener();
            }
            if (formationFollowerLeft != null)
            {
                formationFollowerLeft.FormationLeaderDeathListener();
            }

            Destroy(gameObject);
        }
    }
}
