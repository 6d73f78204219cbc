/*
 * The reverse of Delta: places three first, then one at centre after delay seconds, then the
 * object destroys itself.
 */
using UnityEngine;

namespace MELVANIA.Formation
{
    public class FormationDeltaInverted : FormationBase
    {


        protected override void FirstRow()
        {
            ThreeOnRow();
            Invoke("SecondRow", delay);
        }

        protected override void SecondRow()
        {
            OneOnRowCenter();
            Destroy(gameObject);
        }
    }
}
