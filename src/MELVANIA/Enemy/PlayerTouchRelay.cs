using MELVANIA.Interface;
using UnityEngine;

namespace MELVANIA.Enemy
{
    /// <summary>
    /// Forwards the player's touch of this area to the enemy; enemyController must be assigned in
    /// the inspector or both calls throw.
    /// </summary>
    public class PlayerTouchRelay : MonoBehaviour, IPlayerTouchable
    {
        //------------------------- Attributes ------------------------------
        // controlador do inimigo
        public EnemyController enemyController;

        //================================= METHODS ==============================

        /// <summary>
        /// Player entrou na area
        /// </summary>
        public void PlayerTouchIn()
        {
            // Entry and exit are passed straight through, so pairing them stays up to the enemy.
            enemyController.PlayerTouchIn();
        }

        /// <summary>
        /// Player saiu na area
        /// </summary>
        public void PlayerTouchOut()
        {
            enemyController.PlayerTouchOut();
        }
    }
}
