/*
 * Places one at centre first; the inherited SecondRow follows after delay seconds.
 */
using UnityEngine;

namespace MELVANIA.Formation
{
    public class FormationArrow : FormationParallel3
    {
        protected override void FirstRow()
        {
            OneOnRowCenter();
            Invoke("SecondRow", delay);
        }
    }
}
