/*
 * Keeps FormationParallel3's first two rows of pairs and replaces the third row with one center
 * enemy, five enemies in total.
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
    ///  1
    /// </summary>

    public class FormationV : FormationParallel3
    {
        protected override void ThirdRow()
        {
            OneOnRowCenter();
            Destroy(gameObject);
        }
    }
}
