/*
 * Extends FormationMulti8 to five rows of two. Rows one to three come from the parent classes,
 * FourthRow now invokes FifthRow after delay, and FifthRow places the last pair and ends the
 * formation.
 */
using UnityEngine;
using MELVANIA.Managers;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using MELVANIA.Enemy;

namespace MELVANIA.Formation
{
    /// <summary>
    /// 1   1
    ///  1 1
    ///   1
    ///  1 1
    /// 1   1
    /// </summary>

    public class FormationMulti10 : FormationMulti8
    {

        /// <summary>
        /// splineToAttach is set before each OneOnRowCenter, so each row puts one leader on the
        /// first spline and one on the second.
        /// </summary>
        protected override void FourthRow()
        {
            splineToAttach = Spawner.instance.splines[firstSplineIndex];
            OneOnRowCenter();
            splineToAttach = Spawner.instance.splines[secondSplineIndex];
            OneOnRowCenter();
            Invoke(nameof(FifthRow), delay);
        }

        protected override void FifthRow()
        {
            splineToAttach = Spawner.instance.splines[firstSplineIndex];
            OneOnRowCenter();
            splineToAttach = Spawner.instance.splines[secondSplineIndex];
            OneOnRowCenter();
            Destroy(gameObject);
        }

    }
}
