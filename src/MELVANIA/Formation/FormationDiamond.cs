/*
 * Derives from FormationStraight3; its SecondRow places three, then schedules the inherited
 * ThirdRow after delay seconds.
 */
using UnityEngine;

namespace MELVANIA.Formation
{
    public class FormationDiamond : FormationStraight3
    {
        protected override void SecondRow()
        {
            ThreeOnRow();
            Invoke("ThirdRow", delay);
        }
    }
}
