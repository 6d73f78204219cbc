/*
 * Three timed single placements (left, centre, right), each delay seconds apart, chained by Invoke
 * using the method name as a string.
 */
using UnityEngine;

namespace MELVANIA.Formation
{
    public class FormationEchleonLeft : FormationBase
    {


        protected override void FirstRow()
        {
            OneOnRowLeft();
            Invoke("SecondRow", delay);
        }

        protected override void SecondRow()
        {
            OneOnRowCenter();
            Invoke("ThirdRow", delay);
        }

        protected override void ThirdRow()
        {
            // Last step, so the object is destroyed here and nothing further is scheduled.
            OneOnRowRight();
            Destroy(gameObject);
        }
    }
}
