/*
 * Shortens the hollow diamond: SecondRow places two, then destroys itself without scheduling
 * ThirdRow.
 */
using UnityEngine;

namespace MELVANIA.Formation
{
    public class FormationArrowSmall : FormationHollowDiamond
    {
        protected override void SecondRow()
        {
            TwoOnRow();
            Destroy(gameObject);
        }
    }
}
