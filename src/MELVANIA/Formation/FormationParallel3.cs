/*
 * Places three rows of two side-by-side enemies, each row delay seconds after the previous; the
 * third row destroys the formation.
 */
using UnityEngine;
using MELVANIA.Enemy;

namespace MELVANIA.Formation
{
    /// <summary>
    /// 1 1
    /// 1 1 
    /// 1 1
    /// </summary>

    public class FormationParallel3 : FormationBase
    {
        protected override void FirstRow()
        {
            TwoOnRow();
            Invoke(nameof(SecondRow), delay);
        }

        protected override void SecondRow()
        {
            TwoOnRow();
            Invoke(nameof(ThirdRow), delay);
        }

        protected override void ThirdRow()
        {
            TwoOnRow();
            // Six enemies in total, two from each TwoOnRow call.
            Destroy(gameObject);
        }

    }
}
