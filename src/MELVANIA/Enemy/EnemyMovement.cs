/*
 * Declares Init and Move for enemy movement; both bodies are empty, so calling them changes
 * nothing.
 */
using UnityEngine;

namespace MELVANIA.Enemy
{
    public class EnemyMovement : MonoBehaviour
    {
        public EnemyController enemyController;
        private float speed;

        public void Init(EnemyController enemyController, float speed)
        {
            
        }

        public void Move()
        {

        }
    }
}
