/*
 * Places a pair from TwoOnRow, then delay seconds later a single center enemy, after which the
 * formation object is destroyed.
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
    /// </summary>
    public class FormationVSmall : FormationBase
    {
        protected override void FirstRow()
        {
            TwoOnRow();
            Invoke(nameof(SecondRow), delay);
        }

        protected override void SecondRow()
        {
            OneOnRowCenter();
            Destroy(gameObject);
        }

    }
}
