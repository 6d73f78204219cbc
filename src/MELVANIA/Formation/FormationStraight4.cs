/*
 * Adds a fourth row to the column. ThirdRow now chains FourthRow after delay instead of ending,
 * and FourthRow destroys the formation.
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
    /// </summary>

    public class FormationStraight4 : FormationStraight3
    {
        protected override void ThirdRow()
        {
            OneOnRowCenter();
            Invoke(nameof(FourthRow), delay);
        }

        protected override void FourthRow()
        {
            OneOnRowCenter();
            Destroy(gameObject);
        }
    }
    
}
