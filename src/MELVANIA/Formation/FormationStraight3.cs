/*
 * Places a column of three single center enemies, one row every delay seconds, then destroys the
 * formation object.
 */
using UnityEngine;
using MELVANIA.Enemy;

namespace MELVANIA.Formation
{
    /// <summary>
    /// 1
    /// 1
    /// 1
    /// </summary>

    public class FormationStraight3 : FormationBase
    {
        protected override void FirstRow()
        {
            OneOnRowCenter();
            // Invoke by name resolves to the most derived override, so the longer Straight classes
            // extend the chain from ThirdRow onward.
            Invoke(nameof(SecondRow), delay);
        }

        protected override void SecondRow()
        {
            OneOnRowCenter();
            Invoke(nameof(ThirdRow), delay);
        }

        protected override void ThirdRow()
        {
            OneOnRowCenter();
            Destroy(gameObject);
        }
    }
    
}
