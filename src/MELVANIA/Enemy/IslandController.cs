/*
 * Places an island obstacle beside the formation leader, scaled at random, and keeps it following
 * the leader every frame. Init scales the model, both trigger colliders and the two extends by one
 * random factor, then picks a side at random. It derives a lateral offset that leaves room for the
 * player beside the island while still showing part of it on screen. Init snaps the island to that
 * offset, records it on the Spawner and may place one land enemy on it. Update then eases position
 * and rotation toward the leader-relative spot.
 */
using System.Collections.Generic;
using MELVANIA.Misc;
using DarkTonic.MasterAudio;
using UnityEngine;
using MELVANIA.Managers;

namespace MELVANIA.Enemy
{
    public class IslandController : EnemyController
    {
        [Space(40)]
        public float minScale;
        public float maxScale;
        /// <summary>
        /// Drawn once per Init and shared by the model, both triggers and the extends, so they stay
        /// the same relative size.
        /// </summary>
        float randScale;
        float newOffset;
        public float screenWidth;
        public float minPlayerPassageWidth;
        public float minIslandAppearWidth;

        public float leftExtend;
        public float rightExtend;

        public DiscretePDF islandVariationChance;

        public GameObject group1;
        public GameObject group2;

        public List<Transform> spawnPoints;

        public Transform triggerCollider;
        public Transform rockTriggerCollider;
        public override void Init(Transform _formationLeader, float _offset, float formationDifficultyRating)
        {
            base.Init(_formationLeader, _offset, formationDifficultyRating);

            // The Spawner is told about this island before its offset is chosen.
            Spawner.instance.lastSpawnedIslandTransform = transform;
            randScale = Random.Range(minScale, maxScale);
            enemyModel.localScale *= randScale;
            triggerCollider.localScale = new Vector3(randScale, randScale, randScale);
            rockTriggerCollider.localScale = new Vector3(randScale, randScale, randScale);

            // The extends are scaled so the offset ranges below use the island's actual reach
            // after scaling.
            leftExtend *= randScale;
            rightExtend *= randScale;

            if (HelperFunctions.GetRandomBool())
            {
                // Island on one side of the lane. With screenWidth 12, passage 3, appear width 2
                // and rightExtend 1, the offset falls between -5 and 2.
                float minRange = -screenWidth / 2 + minIslandAppearWidth - rightExtend;
                float maxRange = + screenWidth / 2 - minPlayerPassageWidth - rightExtend;
                newOffset = Random.Range(minRange, maxRange);

            }
            else
            {
                // Mirror of the branch above, using leftExtend. With screenWidth 12, passage 3,
                // appear width 2 and leftExtend 1, the offset falls between -2 and 5.
                float minRange = -screenWidth / 2 + minPlayerPassageWidth + leftExtend;
                float maxRange = + screenWidth / 2 - minIslandAppearWidth + leftExtend;
                newOffset = Random.Range(minRange, maxRange);
            }
            // Stored in the inherited offset so that Update keeps steering toward this same
            // lateral position.
            offset = newOffset;

            // Snaps straight to the target here; only Update eases toward it.
            transform.position = formationLeader.transform.position + formationLeader.transform.right * offset;
            transform.rotation = formationLeader.rotation;


            // Runs after positioning because spawn points are filtered by their world x position.
            SpawnLandEnemy();
        }

        public void SpawnLandEnemy()
        {
            // Keeps only spawn points whose world x lies strictly between -5.5 and 5.5.
            List<Transform> availableLocations = spawnPoints.FindAll(X => X.position.x > -5.5f && X.position.x < 5.5f);

            // With no spawn point in range, no land enemy is placed.
            if(availableLocations.Count == 0)
            {
                return;
            }

            Transform randSpawnPoint = HelperFunctions.GetRandomFromList(availableLocations);

            // An index of -1 on the Spawner means no land enemy is spawned.
            if (Spawner.instance.randLandEnemyIndex != -1)
            {
                GameObject randLandEnemy = Spawner.instance.landEnemies[Spawner.instance.randLandEnemyIndex];
                GameObject enemy = GameObject.Instantiate(randLandEnemy);
                enemy.GetComponent<EnemyLandController>().Init(formationLeader, 0, 1);
                // Parenting to the island makes the enemy move with it.
                enemy.transform.parent = transform;
                enemy.transform.position = randSpawnPoint.position;
                enemy.transform.rotation = randSpawnPoint.rotation;
            }
        }

        private void ApplyVariation()
        {
            // The distribution is initialised on every call, right before a result is drawn.
            islandVariationChance.Init();
            // A result outside 0 to 2 leaves both groups unchanged.
            switch (islandVariationChance.Random())
            {
                case 0: //only group 1
                    group2.SetActive(false);
                    break;
                case 1: //only group 2
                    group1.SetActive(false);
                    break;
                case 2: //both
                    break;
            }
        }

        private void Update()
        {
            if (enemyGUI != null)
            {
               enemyGUI.UpdateGUI(CurrentHealthPercentage, enemyModel);
            }

            // Each frame the island covers a lerpFactor fraction of the remaining distance to its
            // leader-relative target.
            transform.position = Vector3.Lerp(transform.position, formationLeader.transform.position + formationLeader.transform.right * offset, lerpFactor);
            transform.rotation = Quaternion.Slerp(transform.rotation, formationLeader.rotation, slerpFactor);
            // For ships the model is lifted modelHeight above the grounded point; otherwise it
            // sits modelHeight above the transform.
            if (isShip)
            {
                enemyModel.position = HelperFunctions.Grounded(transform.position) + Vector3.up * modelHeight;
            }
            else
            {
                enemyModel.position = transform.position + Vector3.up * modelHeight;
            }
        }
    }
}
