/*
 * Adds a fourth row of pairs. ThirdRow now invokes FourthRow after delay, and FourthRow places the
 * last pair and destroys the formation; the earlier rows are inherited.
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
    ///  1 
    ///   1
    ///  1 
    /// 1 1
    /// </summary>

    public class FormationMulti8 : FormationMulti6
    {

        protected override void ThirdRow()
        {
            splineToAttach = Spawner.instance.splines[firstSplineIndex];
            OneOnRowCenter();
            splineToAttach = Spawner.instance.splines[secondSplineIndex];
            OneOnRowCenter();
            Invoke(nameof(FourthRow), delay);
        }

        protected override void FourthRow()
        {
            splineToAttach = Spawner.instance.splines[firstSplineIndex];
            OneOnRowCenter();
            splineToAttach = Spawner.instance.splines[secondSplineIndex];
            OneOnRowCenter();
            Destroy(gameObject);
        }

    }
}
