/*
 * Spawns enemy formations. Init reads spacing values from the main enemy prefab and calls
 * FirstRow, and subclasses override the row hooks to place a row and chain the next one with
 * Invoke after delay seconds. Each placement helper instantiates a formation leader and one to
 * three enemies at farPos. It starts TryAttachingToSpline to put the leader's SplineController on
 * splineToAttach, gives each enemy a horizontal offset from the leader, and registers that enemy
 * in one of the leader's follower slots. splineToAttach and controllerToAttach are shared scratch
 * fields, so each must be set right before the helper or coroutine that reads it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using MELVANIA.Managers;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using MELVANIA.Enemy;

namespace MELVANIA.Formation
{
    public class FormationBase : MonoBehaviour
    {
        protected GameObject formationLeaderPrefab;
        protected CurvySpline splineMain;
        protected CurvySpline splineSide;
        protected GameObject enemyMainPrefab;
        protected GameObject enemySidePrefab;
        /// <summary>
        /// Seconds between rows when subclasses chain rows with Invoke; Init takes it from the
        /// prefab's formationVerticalOffset.
        /// </summary>
        protected float delay;
        /// <summary>
        /// Horizontal spacing unit: the helpers pass -1, -0.5, 0, 0.5 or 1 times this value to each
        /// enemy's Init.
        /// </summary>
        protected float offset;

        /// <summary>
        /// Spline the next leader attaches to. Init sets it to splineMain, and multi-spline
        /// subclasses reassign it before each helper call.
        /// </summary>
        protected CurvySpline splineToAttach;
        /// <summary>
        /// Each helper writes this just before StartCoroutine, and the coroutine reads it on entry.
        /// </summary>
        protected SplineController controllerToAttach;
        /// <summary>
        /// Every leader and enemy is first instantiated at this point rather than at the
        /// formation's own position.
        /// </summary>
        protected Vector3 farPos = new Vector3(500, 500, 500);

        /// <summary>
        /// Passed unchanged to every enemy's Init.
        /// </summary>
        public float formationDifficultyRating = 1f;
        public int count = 1;

        /// <summary>
        /// The main enemy prefab must carry an EnemyController, because both spacing values are
        /// read from it. Only the first row is placed here; any later rows depend on the subclass's
        /// FirstRow chaining them.
        /// </summary>
        public virtual void Init(CurvySpline _spline, GameObject _formationLeaderPrefab, GameObject _enemyMainPrefab)
        {
            //no enmey side
            splineMain = _spline;

            formationLeaderPrefab = _formationLeaderPrefab;
            enemyMainPrefab = _enemyMainPrefab;

            delay = enemyMainPrefab.GetComponent<EnemyController>().formationVerticalOffset;
            offset = enemyMainPrefab.GetComponent<EnemyController>().formationHorizontalOffset;

            splineToAttach = splineMain;

            // FirstRow runs synchronously inside Init. The base version does nothing, so a plain
            // FormationBase spawns no enemies.
            FirstRow();
        }

        /// <summary>
        /// Row hooks are empty by default. Invoke by name calls the most derived override, so a
        /// subclass can extend a parent's chain by overriding only its last row. Destroying this
        /// object also cancels any row still pending on Invoke.
        /// </summary>
        protected virtual void FirstRow() { }
        protected virtual void SecondRow() { }
        protected virtual void ThirdRow() { }
        protected virtual void FourthRow() { }
        protected virtual void FifthRow() { }
        protected virtual void SixthRow() { }
        protected virtual void SeventhRow() { }
        protected virtual void EighthRow() { }

        /// <summary>
        /// Runs on this formation object. While the spline is not initialized it waits one frame at
        /// a time, and the wait ends without attaching if this object is destroyed first. When the
        /// spline is already ready, StartCoroutine runs it to completion inside the helper's call.
        /// </summary>
        protected IEnumerator TryAttachingToSpline()
        {
            // Keeps this row's controller and spline before the wait, so a row placed while it
            // waits cannot overwrite them.
            SplineController controller = controllerToAttach;
            CurvySpline spline = splineToAttach;
            while (!spline.IsInitialized)
            {
                yield return null;
            }
            // InitialPosition and Spline are both assigned before Prepare is called.
            controller.InitialPosition = 0;
            controller.Speed *= 1f;
            controller.Spline = spline;
            controller.Prepare();
        }


        /// <summary>
        /// Places a leader and one enemy at offset 0, registered as the leader's center follower.
        /// The leader is then initialized with that enemy's speed and bankDamping, after the slot
        /// is filled.
        /// </summary>
        protected void OneOnRowCenter()
        {
            GameObject formationLeader = Instantiate(formationLeaderPrefab, farPos, transform.rotation);
            controllerToAttach = formationLeader.GetComponent<SplineController>();
            // Must come after the controllerToAttach assignment, because the coroutine copies that
            // field when it starts.
            StartCoroutine("TryAttachingToSpline");

            GameObject formationMain = Instantiate(enemyMainPrefab, farPos, transform.rotation);
            EnemyController eMain = formationMain.GetComponent<EnemyController>();
            eMain.Init(formationLeader.transform, 0 * offset, formationDifficultyRating);
            formationLeader.GetComponent<EnemyFormationLeader>().formationFollowerCenter = eMain;

            formationLeader.GetComponent<EnemyFormationLeader>().Init(eMain.speed, eMain.bankDamping);
        }

        /// <summary>
        /// Same as OneOnRowCenter with half the offset; with offset 2 the enemy gets 1.
        /// </summary>
        protected void OneOnRowHalfRight()
        {
            GameObject formationLeader = Instantiate(formationLeaderPrefab, farPos, transform.rotation);
            controllerToAttach = formationLeader.GetComponent<SplineController>();
            StartCoroutine("TryAttachingToSpline");

            GameObject formationMain = Instantiate(enemyMainPrefab, farPos, transform.rotation);
            EnemyController eMain = formationMain.GetComponent<EnemyController>();
            eMain.Init(formationLeader.transform, 0.5f * offset, formationDifficultyRating);
            formationLeader.GetComponent<EnemyFormationLeader>().formationFollowerCenter = eMain;

            formationLeader.GetComponent<EnemyFormationLeader>().Init(eMain.speed, eMain.bankDamping);
        }

        /// <summary>
        /// Same as OneOnRowCenter with minus half the offset; with offset 2 the enemy gets -1.
        /// </summary>
        protected void OneOnRowHalfLeft()
        {
            GameObject formationLeader = Instantiate(formationLeaderPrefab, farPos, transform.rotation);
            controllerToAttach = formationLeader.GetComponent<SplineController>();
            StartCoroutine("TryAttachingToSpline");

            GameObject formationMain = Instantiate(enemyMainPrefab, farPos, transform.rotation);
            EnemyController eMain = formationMain.GetComponent<EnemyController>();
            eMain.Init(formationLeader.transform, -0.5f * offset, formationDifficultyRating);
            formationLeader.GetComponent<EnemyFormationLeader>().formationFollowerCenter = eMain;

            formationLeader.GetComponent<EnemyFormationLeader>().Init(eMain.speed, eMain.bankDamping);
        }

        /// <summary>
        /// Uses the full positive offset and fills the leader's right slot instead of the center.
        /// </summary>
        protected void OneOnRowRight()
        {
            GameObject formationLeader = Instantiate(formationLeaderPrefab, farPos, transform.rotation);
            controllerToAttach = formationLeader.GetComponent<SplineController>();
            StartCoroutine("TryAttachingToSpline");

            GameObject formationMain = Instantiate(enemyMainPrefab, farPos, transform.rotation);
            EnemyController eMain = formationMain.GetComponent<EnemyController>();
            eMain.Init(formationLeader.transform, 1 * offset, formationDifficultyRating);
            formationLeader.GetComponent<EnemyFormationLeader>().formationFollowerRight = eMain;

            formationLeader.GetComponent<EnemyFormationLeader>().Init(eMain.speed, eMain.bankDamping);
        }

        /// <summary>
        /// Uses the full negative offset and fills the leader's left slot instead of the center.
        /// </summary>
        protected void OneOnRowLeft()
        {
            GameObject formationLeader = Instantiate(formationLeaderPrefab, farPos, transform.rotation);
            controllerToAttach = formationLeader.GetComponent<SplineController>();
            StartCoroutine("TryAttachingToSpline");

            GameObject formationMain = Instantiate(enemyMainPrefab, farPos, transform.rotation);
            EnemyController eMain = formationMain.GetComponent<EnemyController>();
            eMain.Init(formationLeader.transform, -1 * offset, formationDifficultyRating);
            formationLeader.GetComponent<EnemyFormationLeader>().formationFollowerLeft = eMain;

            formationLeader.GetComponent<EnemyFormationLeader>().Init(eMain.speed, eMain.bankDamping);
        }

        /// <summary>
        /// Places two enemies on one leader: the +offset enemy goes into formationFollowerLeft and
        /// the -offset enemy into formationFollowerRight. The leader takes speed and bankDamping
        /// from the +offset enemy.
        /// </summary>
        protected void TwoOnRow()
        {
            GameObject formationLeader = Instantiate(formationLeaderPrefab, farPos, transform.rotation);
            controllerToAttach = formationLeader.GetComponent<SplineController>();
            StartCoroutine("TryAttachingToSpline");

            GameObject formationMain = Instantiate(enemyMainPrefab, farPos, transform.rotation);
            EnemyController eMain = formationMain.GetComponent<EnemyController>();
            eMain.Init(formationLeader.transform, 1 * offset, formationDifficultyRating);
            formationLeader.GetComponent<EnemyFormationLeader>().formationFollowerLeft = eMain;

            GameObject formationMain2 = Instantiate(enemyMainPrefab, farPos, transform.rotation);
            EnemyController eMain2 = formationMain2.GetComponent<EnemyController>();
            eMain2.Init(formationLeader.transform, -1 * offset, formationDifficultyRating);
            formationLeader.GetComponent<EnemyFormationLeader>().formationFollowerRight = eMain2;

            formationLeader.GetComponent<EnemyFormationLeader>().Init(eMain.speed, eMain.bankDamping);
        }

        /// <summary>
        /// Places three enemies on one leader: +offset in the left slot, 0 in the center and
        /// -offset in the right. The leader's speed and bankDamping come from the first of them.
        /// </summary>
        protected void ThreeOnRow()
        {
            GameObject formationLeader = Instantiate(formationLeaderPrefab, farPos, transform.rotation);
            controllerToAttach = formationLeader.GetComponent<SplineController>();
            StartCoroutine("TryAttachingToSpline");

            GameObject formationMain = Instantiate(enemyMainPrefab, farPos, transform.rotation);
            EnemyController eMain = formationMain.GetComponent<EnemyController>();
            eMain.Init(formationLeader.transform, 1 * offset, formationDifficultyRating);
            formationLeader.GetComponent<EnemyFormationLeader>().formationFollowerLeft = eMain;

            GameObject formationMain2 = Instantiate(enemyMainPrefab, farPos, transform.rotation);
            EnemyController eMain2 = formationMain2.GetComponent<EnemyController>();
            eMain2.Init(formationLeader.transform, 0 * offset, formationDifficultyRating);
            formationLeader.GetComponent<EnemyFormationLeader>().formationFollowerCenter = eMain2;

            GameObject formationMain3 = Instantiate(enemyMainPrefab, farPos, transform.rotation);
            EnemyController eMain3 = formationMain3.GetComponent<EnemyController>();
            eMain3.Init(formationLeader.transform, -1 * offset, formationDifficultyRating);
            formationLeader.GetComponent<EnemyFormationLeader>().formationFollowerRight = eMain3;

            formationLeader.GetComponent<EnemyFormationLeader>().Init(eMain.speed, eMain.bankDamping);
        }
    }
}
