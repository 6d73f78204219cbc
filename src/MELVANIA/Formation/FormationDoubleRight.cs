/*
 * The mirror of DoubleLeft: one half left first, one half right after delay, then the formation
 * object is destroyed.
 */
using UnityEngine;

namespace MELVANIA.Formation
{
    public class FormationDoubleRight : FormationBase
    {


        protected override void FirstRow()
        {
            OneOnRowHalfLeft();
            Invoke("SecondRow", delay);
        }

        protected override void SecondRow()
        {
            OneOnRowHalfRight();
            Destroy(gameObject);
        }
    }
}
