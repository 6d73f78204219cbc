/*
 * Extends FormationMulti10 to six rows of two, twelve leaders in all. FifthRow now chains SixthRow
 * after delay instead of ending, and SixthRow destroys the formation.
 */
using UnityEngine;
using MELVANIA.Managers;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using MELVANIA.Enemy;

namespace MELVANIA.Formation
{
    /// <summary>
    /// 1     1
    ///  1   1
    ///   1 1
    ///    1
    ///   1 1
    ///  1   1
    /// 1     1
    /// </summary>

    public class FormationMulti12 : FormationMulti10
    {

        /// <summary>
        /// Overrides FormationMulti10's ending FifthRow so that the chain continues.
        /// </summary>
        protected override void FifthRow()
        {
            splineToAttach = Spawner.instance.splines[firstSplineIndex];
            OneOnRowCenter();
            splineToAttach = Spawner.instance.splines[secondSplineIndex];
            OneOnRowCenter();
            Invoke(nameof(SixthRow), delay);
        }

        protected override void SixthRow()
        {
            splineToAttach = Spawner.instance.splines[firstSplineIndex];
            OneOnRowCenter();
            splineToAttach = Spawner.instance.splines[secondSplineIndex];
            OneOnRowCenter();
            Destroy(gameObject);
        }

    }
}
