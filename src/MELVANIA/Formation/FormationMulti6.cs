/*
 * Adds a third row of pairs. SecondRow now invokes ThirdRow after delay, ThirdRow places the last
 * pair and destroys the formation, and FirstRow is inherited from FormationMulti4.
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
    /// 1 1
    /// </summary>

    public class FormationMulti6 : FormationMulti4
    {

        protected override void SecondRow()
        {
            splineToAttach = Spawner.instance.splines[firstSplineIndex];
            OneOnRowCenter();
            splineToAttach = Spawner.instance.splines[secondSplineIndex];
            OneOnRowCenter();
            Invoke(nameof(ThirdRow), delay);
        }

        protected override void ThirdRow()
        {
            splineToAttach = Spawner.instance.splines[firstSplineIndex];
            OneOnRowCenter();
            splineToAttach = Spawner.instance.splines[secondSplineIndex];
            OneOnRowCenter();
            Destroy(gameObject);
        }

    }
}
