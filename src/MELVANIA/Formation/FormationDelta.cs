/*
 * Places one at centre, then three after delay seconds, and then the formation object destroys
 * itself.
 */
using UnityEngine;

namespace MELVANIA.Formation
{
    public class FormationDelta : FormationBase
    {
        protected override void FirstRow()
        {
            OneOnRowCenter();
            Invoke("SecondRow", delay);
        }

        protected override void SecondRow()
        {
            ThreeOnRow();
            Destroy(gameObject);
        }
    }
}
