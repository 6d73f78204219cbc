/*
 * The mirror of EchleonLeft: right, then centre, then left, each delay seconds apart, before the
 * object destroys itself.
 */
using UnityEngine;

namespace MELVANIA.Formation
{
    public class FormationEchleonRight : FormationBase
    {


        protected override void FirstRow()
        {
            OneOnRowRight();
            Invoke("SecondRow", delay);
        }

        protected override void SecondRow()
        {
            OneOnRowCenter();
            Invoke("ThirdRow", delay);
        }

        protected override void ThirdRow()
        {
            // Final row: the object is removed here instead of scheduling another row.
            OneOnRowLeft();
            Destroy(gameObject);
        }
    }
}
