/*
 * Places one half right, then one half left after delay, then destroys itself; the Invoke string
 * must match SecondRow's name exactly.
 */
using UnityEngine;

namespace MELVANIA.Formation
{
    public class FormationDoubleLeft : FormationBase
    {


        protected override void FirstRow()
        {
            OneOnRowHalfRight();
            Invoke("SecondRow", delay);
        }

        protected override void SecondRow()
        {
            OneOnRowHalfLeft();
            Destroy(gameObject);
        }
    }
}
