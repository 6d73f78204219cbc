/*
 * Enemy that only passes its health to the GUI each frame; unlike the other formation enemies it
 * neither eases toward a slot nor repositions its model, and Init is just the base setup.
 */
using UnityEngine;
using MELVANIA.Gun;
using MELVANIA.Misc;
using MELVANIA.Managers;

namespace MELVANIA.Enemy
{
    public class EnemyLandController : EnemyController
    {
        public override void Init(Transform _formationLeader, float _offset, float formationDifficultyRating)
        {
            base.Init(_formationLeader, _offset, formationDifficultyRating);
        }

        void Update()
        {
            if (enemyGUI != null)
            {
                enemyGUI.UpdateGUI(CurrentHealthPercentage, enemyModel);
            }
        }
    }
}
