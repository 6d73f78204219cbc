/*
 * Adds a sixth row to the column. FifthRow now chains SixthRow after delay instead of ending, and
 * SixthRow destroys the formation.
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
    /// 1
    /// </summary>

    public class FormationStraight6 : FormationStraight5
    {
        protected override void FifthRow()
        {
            OneOnRowCenter();
            Invoke(nameof(SixthRow), delay);
        }

        protected override void SixthRow()
        {
            OneOnRowCenter();
            Destroy(gameObject);
        }
    }
    
}
