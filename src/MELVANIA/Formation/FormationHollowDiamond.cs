/*
 * Derives from FormationStraight3; its SecondRow places two, then schedules ThirdRow after delay
 * seconds.
 */
using UnityEngine;

namespace MELVANIA.Formation
{
    public class FormationHollowDiamond : FormationStraight3
    {
        protected override void SecondRow()
        {
            TwoOnRow();
            Invoke("ThirdRow", delay);
        }
    }
}
