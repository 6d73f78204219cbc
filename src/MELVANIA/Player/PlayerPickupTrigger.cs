/*
 * Trigger on the player that calls PickedUp on any collider that carries an IPickable component.
 */
using UnityEngine;

namespace MELVANIA.Player
{
    public class PlayerPickupTrigger : MonoBehaviour
    {
        
        private void OnTriggerEnter(Collider col)
        {
            if (col.GetComponent<Interface.IPickable>() != null)
            {
                col.GetComponent<Interface.IPickable>().PickedUp();
            }
        }
    }
}
