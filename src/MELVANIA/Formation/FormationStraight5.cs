/*
 * Adds a fifth row to the column. FourthRow now chains FifthRow after delay instead of ending, and
 * FifthRow destroys the formation.
 */
using UnityEngine;
using MELVANIA.Enemy;

namespace MELVANIA.Formation
{
    /// <summary>
    /// 1
    /// 1
    /// 1
    /// 1
    /// 1
    /// </summary>

    public class FormationStraight5 : FormationStraight4
    {
        protected override void FourthRow()
        {
            OneOnRowCenter();
            Invoke(nameof(FifthRow), delay);
        }

        protected override void FifthRow()
        {
            OneOnRowCenter();
            Destroy(gameObject);
        }
    }
    
}
