/*
 * Spawns one enemy at a random horizontal offset from its leader, then destroys the formation
 * object in the same call.
 */
using UnityEngine;
using MELVANIA.Managers;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using MELVANIA.Enemy;

namespace MELVANIA.Formation
{
    public class FormationMine : FormationBase
    {
        protected override void FirstRow()
        {
            
            GameObject formationLeader = Instantiate(formationLeaderPrefab, farPos, transform.rotation);
            controllerToAttach = formationLeader.GetComponent<SplineController>();
            StartCoroutine("TryAttachingToSpline");

            GameObject formationMain = Instantiate(enemyMainPrefab, farPos, transform.rotation);
            EnemyController eMain = formationMain.GetComponent<EnemyController>();

            float randomOffset;
            // Random.Range with float arguments includes both ends, so with offset 2 the enemy
            // lands anywhere from -2 to 2.
            randomOffset = Random.Range(-offset, offset);

            eMain.Init(formationLeader.transform, 1 * randomOffset, formationDifficultyRating);
            formationLeader.GetComponent<EnemyFormationLeader>().formationFollowerCenter = eMain;
            
            formationLeader.GetComponent<EnemyFormationLeader>().Init(eMain.speed, eMain.bankDamping);

            // There is no later row, so the formation object goes right after the coroutine is
            // started.
            Destroy(gameObject);
        }


    }
}
