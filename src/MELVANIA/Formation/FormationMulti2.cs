/*
 * Places one center enemy on each of two splines picked from Spawner.instance.splines by
 * firstSplineIndex and secondSplineIndex. The other Multi classes reuse this Init and add rows.
 */
using UnityEngine;
using MELVANIA.Managers;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using MELVANIA.Enemy;

namespace MELVANIA.Formation
{
    /// <summary>
    /// 1 1
    /// </summary>
    public class FormationMulti2 : FormationBase
    {
        /// <summary>
        /// Indexes into Spawner.instance.splines; both must be in range, or the lookup throws.
        /// </summary>
        public int firstSplineIndex;
        public int secondSplineIndex;

        /// <summary>
        /// _spline is ignored here: the main spline is the one at firstSplineIndex.
        /// </summary>
        public override void Init(CurvySpline _spline, GameObject _formationLeaderPrefab, GameObject _enemyMainPrefab)
        {
            splineMain = Spawner.instance.splines[firstSplineIndex];

            formationLeaderPrefab = _formationLeaderPrefab;
            enemyMainPrefab = _enemyMainPrefab;

            delay = enemyMainPrefab.GetComponent<EnemyController>().formationVerticalOffset;
            offset = enemyMainPrefab.GetComponent<EnemyController>().formationHorizontalOffset;

            splineToAttach = splineMain;
            FirstRow();
        }

        protected override void FirstRow()
        {
            splineToAttach = Spawner.instance.splines[firstSplineIndex];
            OneOnRowCenter();
            splineToAttach = Spawner.instance.splines[secondSplineIndex];
            OneOnRowCenter();
            // There is only one row, so the formation object is destroyed right away.
            Destroy(gameObject);
        }

    }
}
