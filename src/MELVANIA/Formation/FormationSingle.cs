/*
 * Places one center enemy and destroys the formation in the same call.
 */
using UnityEngine;
using MELVANIA.Enemy;

namespace MELVANIA.Formation
{
    /// <summary>
    /// 1
    /// </summary>

    public class FormationSingle : FormationBase
    {
        protected override void FirstRow()
        {
            OneOnRowCenter();
            Destroy(gameObject);
        }
    }
}
