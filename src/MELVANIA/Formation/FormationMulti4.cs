/*
 * Places two rows, each with one center enemy on each of the two splines. FirstRow is redefined to
 * invoke SecondRow after delay, and SecondRow ends the formation.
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
    /// 1 1
    /// </summary>
    public class FormationMulti4 : FormationMulti2
    {

        protected override void FirstRow()
        {
            splineToAttach = Spawner.instance.splines[firstSplineIndex];
            OneOnRowCenter();
            splineToAttach = Spawner.instance.splines[secondSplineIndex];
            OneOnRowCenter();
            // Invoke by name reaches the most derived SecondRow, which later Multi classes
            // replace.
            Invoke(nameof(SecondRow), delay);
        }

        protected override void SecondRow()
        {
            splineToAttach = Spawner.instance.splines[firstSplineIndex];
            OneOnRowCenter();
            splineToAttach = Spawner.instance.splines[secondSplineIndex];
            OneOnRowCenter();
            Destroy(gameObject);
        }

    }
}
