/*
 * Spawns enemy formations along splines, paced by a rating budget that rises through timed stages.
 * Init builds three difficulty-sorted caches of enemy/formation options. SetupNewStage then lays
 * out a difficulty window for each sub-stage, and SetupNextSpawn queues one choice from the cache
 * that the Markov chain's state selects. Update advances the sub-stage and interval timers and
 * spawns the queued choice once the gap between the target and currentScreenRating exceeds that
 * choice's rating; each spawn queues the next choice and starts a cooldown. EnemySpawn and
 * EnemyDeath move currentScreenRating, test mode swaps rating gating for a timed chance roll, and
 * tutorial mode leaves Update idle.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using FluffyUnderware.Curvy;
using FluffyUnderware.Curvy.Controllers;
using System.Collections.Generic;
using MELVANIA.Misc;
using MELVANIA.Enemy;
using MELVANIA.Formation;
using MELVANIA.Enums;
using System.Linq;

namespace MELVANIA.Managers
{
    public class Spawner : MonoBehaviour
    {
        /// <summary>
        /// Set in Awake; the most recently woken Spawner is the one other code reaches through this
        /// field.
        /// </summary>
        public static Spawner instance;

        public float screenDifficultyRating;
        /// <summary>
        /// Enemy prefabs, each needing an EnemyController. SpawnOption.enemyIndex and
        /// randEnemyIndex are indices into this list, so reordering it after Init would make the
        /// caches point at the wrong prefabs.
        /// </summary>
        public List<GameObject> enemies;
        /// <summary>
        /// Each entry is paired with every Island enemy when the island cache is built, and a
        /// SpawnOption's landEnemyIndex indexes this list.
        /// </summary>
        public List<GameObject> landEnemies;
        private List<GameObject> selectedEnemies;
        /// <summary>
        /// Path splines. An enemy's preferredSplineIndices hold indices into this list, and an
        /// empty preference list lets any entry be drawn.
        /// </summary>
        public List<CurvySpline> splines;
        /// <summary>
        /// Weights used by GetAdjustedRating. Together with formationRatingFactor they scale a
        /// wave's rating, and so how soon the budget in Update lets that wave spawn.
        /// </summary>
        public float enemyRatingFactor;
        public float formationRatingFactor;
        private int randEnemyIndex;
        private int randSplineIndex;
        private int randFormationIndex;
        /// <summary>
        /// Receives the land-enemy index of the queued option, or -1 for non-island options. Spawn
        /// itself does not read it.
        /// </summary>
        [HideInInspector]
        public int randLandEnemyIndex;

        /// <summary>
        /// Used only in test mode: every testSpawnCooldown seconds, a roll at cooldownChance
        /// decides whether a spawn happens.
        /// </summary>
        public float testSpawnCooldown;
        public float cooldownChance;

        private bool testMode;
        private GameObject formationToTest;
        private GameObject enemyToTest;
        private CurvySpline splineToTest;

        public GameObject formationLeaderPrefab;
        /// <summary>
        /// Every formation is instantiated at this position before FormationBase.Init receives its
        /// spline.
        /// </summary>
        private Vector3 farPos = new Vector3(500, 500, 500);
        /// <summary>
        /// Only formations[0] is read, by the branch for a spawn state that is neither Ocean nor
        /// Island.
        /// </summary>
        public List<GameObject> formations;

        /// <summary>
        /// Running rating of the enemies on screen, raised by EnemySpawn and lowered by EnemyDeath.
        /// Update compares it with difficultyTarget.
        /// </summary>
        public float currentScreenRating;
        public float currentRatingDelta;
        public float baseTargetRating;
        public float currentTargetRating;
        /// <summary>
        /// Rating of the queued spawn, written whenever a choice is made. Update spawns only when
        /// the free budget exceeds it.
        /// </summary>
        public float ratingNextWave;
        public float spawnCooldown;
        /// <summary>
        /// Cleared by Spawn and set again by SpawnCooldown through a string-named Invoke, so at
        /// most one rating-gated spawn happens per spawnCooldown seconds.
        /// </summary>
        private bool canSpawn = true;

        private GameObject randFormation;
        private GameObject randEnemy;
        private CurvySpline randSpline;

        /// <summary>
        /// Its spawnState decides which cache GetCachedSpawn draws from, and SetupNewStage calls
        /// its CheckSwitch at each stage start.
        /// </summary>
        public SpawnerMarkovChainStaged spawnerMarkovChain;

        /// <summary>
        /// Filled once by CreateCachedSpawnOptions and kept sorted by ascending difficulty. They
        /// are never rebuilt, so later changes to the prefab lists are not reflected.
        /// </summary>
        private List<SpawnOption> cachedOceanSpawnOptions = new List<SpawnOption>();
        private List<SpawnOption> cachedIslandSpawnOptions = new List<SpawnOption>();
        private List<SpawnOption> cachedOnlyAirSpawnOptions = new List<SpawnOption>();

        /// <summary>
        /// Stays false until Init runs past its tutorial check, and Update does nothing while it is
        /// false.
        /// </summary>
        private bool isInitialized = false;
        private bool isTutorial = false;

        // new difficulty
        public float stageTime;
        /// <summary>
        /// Pause between stages. During it inStage is false and rating-gated spawning stops.
        /// </summary>
        public float stageIntervalTime;
        /// <summary>
        /// SetupNewStage sets this to stageTime divided into five equal sub-stages.
        /// </summary>
        private float subStageTime;
        private float subStageTimer = 0;
        private float stageIntervalTimer = 0;
        private float testTimer = 0;

        public float difficultyBase;
        public float difficultyDeltaInStage;
        public float difficultyDeltaBetweenStage;
        private float difficultyDeltaSubStage;
        private float currentDifficultyBase;
        /// <summary>
        /// Seven window bounds per stage. Entry i is the stage base plus (i - 1) sub-stage steps,
        /// so entry 0 lies one step below the base and entry 6 five steps above; sub-stage n uses
        /// entries n-1 and n+1.
        /// </summary>
        private float[] subStageDifficulties = new float[7];

        private int currentStage;
        public int CurrentStage { get { return currentStage; } }
        private int currentSubStage;
        /// <summary>
        /// True during the five sub-stages. StageInterval clears it and SetupNewStage sets it
        /// again.
        /// </summary>
        private bool inStage = true;

        private float difficultyAllowedMin;
        private float difficultyAllowedMax;
        /// <summary>
        /// Set to the window's upper bound at each sub-stage start; Update treats it as the rating
        /// the screen should reach.
        /// </summary>
        private float difficultyTarget;
        private float difficultyDelta;
        // new difficulty

        public DiscretePDF islandVsAirDPDF = new DiscretePDF();

        /// <summary>
        /// Public and assigned elsewhere. GetCachedSpawn picks another island option only when this
        /// is null or its z position is below 10.
        /// </summary>
        public Transform lastSpawnedIslandTransform;

        private void Awake()
        {
            instance = this;
        }

        /// <summary>
        /// If InitForTutorial ran first, this returns before anything is set up, leaving Update
        /// idle while DirectSpawn still works. Otherwise order matters: the caches must exist
        /// before SetupNewStage, because it queues a spawn through GetCachedSpawn, and CloudSpawner
        /// is started last.
        /// </summary>
        public void Init()
        {
            if(isTutorial)
            {
                return;
            }
            isInitialized = true;
            currentTargetRating = baseTargetRating;
            islandVsAirDPDF.Init();
            selectedEnemies = selectedEnemies = enemies.FindAll(X => { return X.GetComponent<EnemyController>().enemyType == EnemyType.Air || X.GetComponent<EnemyController>().enemyType == EnemyType.Ocean; });
            CreateCachedSpawnOptions();
            SetupNewStage();
            // SetupNewStage has already queued a choice; this draws it again.
            SetupNextSpawn();
            CloudSpawner.instance.Init();
        }
        
        /// <summary>
        /// Turns on test mode and overwrites the public tuning fields with the given values, then
        /// runs the normal Init, so isTutorial must still be false. A null formation makes each
        /// wave pick one of the enemy's preferred formations, and a null spline lets SetupNextSpawn
        /// choose one.
        /// </summary>
        public void InitForEnemyTest(GameObject _formationToTest, GameObject _enemyToTest, int _randLandEnemyIndex, CurvySpline _splineToTest, float _chance, float _cooldown, float _currentTargetRating)
        {
            formationToTest = _formationToTest;
            enemyToTest = _enemyToTest;
            randLandEnemyIndex = _randLandEnemyIndex;
            splineToTest = _splineToTest;
            testMode = true;
            cooldownChance = _chance;
            testSpawnCooldown = _cooldown;
            baseTargetRating = _currentTargetRating;
            Init();
        }

        public void InitForTutorial()
        {
            isTutorial = true;
        }

        /// <summary>
        /// Builds three spawn caches, each sorted by ascending difficulty. GetCachedSpawn's
        /// fallback relies on that order, since FindLastIndex then finds the hardest option below
        /// the window.
        /// </summary>
        private void CreateCachedSpawnOptions()
        {
            for (int i = 0; i < enemies.Count; i++)
            {
                EnemyController _enemyController = enemies[i].GetComponent<EnemyController>();
                for (int j = 0; j < _enemyController.preferredFormations.Count; j++)
                {
                    // The ocean cache takes both Air and Ocean enemies, one option per preferred
                    // formation, with landEnemyIndex -1 and the full GetRatingNextWave rating.
                    if (_enemyController.enemyType == EnemyType.Air || _enemyController.enemyType == EnemyType.Ocean)
                    {
                        float _enemyDiff = GetRatingNextWave(_enemyController.preferredFormations[j], enemies[i]);
                        cachedOceanSpawnOptions.Add(new SpawnOption(i, -1, _enemyController.preferredFormations[j], _enemyDiff));
                    }
                }
            }
            cachedOceanSpawnOptions.Sort(delegate (SpawnOption x, SpawnOption y)
            {
                return x.difficulty.CompareTo(y.difficulty);
            });
            
            for (int i = 0; i < enemies.Count; i++)
            {
                EnemyController _enemyController = enemies[i].GetComponent<EnemyController>();
                for (int j = 0; j < _enemyController.preferredFormations.Count; j++)
                {
                    if (_enemyController.enemyType == EnemyType.Air)
                    {
                        float _enemyDiff = GetRatingNextWave(_enemyController.preferredFormations[j], enemies[i]);
                        cachedOnlyAirSpawnOptions.Add(new SpawnOption(i, -1, _enemyController.preferredFormations[j], _enemyDiff));
                    }

                    // Island enemies get one option per preferred formation and per land enemy, so
                    // an island with 2 formations and 3 land enemies adds 6 options. Their
                    // difficulty is just the sum of the two base ratings, without the formation
                    // count or the rating factors used for the other caches.
                    if (_enemyController.enemyType == EnemyType.Island)
                    {
                        for (int l = 0; l < landEnemies.Count; l++)
                        {
                            EnemyController _landEnemyController = landEnemies[l].GetComponent<EnemyController>();
                            float _enemyDiff = _enemyController.baseEnemyDifficultyRating + _landEnemyController.baseEnemyDifficultyRating;
                            cachedIslandSpawnOptions.Add(new SpawnOption(i, l, _enemyController.preferredFormations[j], _enemyDiff));
                        }
                    }
                }
            }
            cachedIslandSpawnOptions.Sort(delegate (SpawnOption x, SpawnOption y)
            {
                return x.difficulty.CompareTo(y.difficulty);
            });
            cachedOnlyAirSpawnOptions.Sort(delegate (SpawnOption x, SpawnOption y)
            {
                return x.difficulty.CompareTo(y.difficulty);
            });
        }

        /// <summary>
        /// Increments the stage, raises the base by difficultyDeltaBetweenStage for each stage
        /// already passed, and fills the seven window bounds. Example: difficultyBase 10,
        /// difficultyDeltaBetweenStage 3 and difficultyDeltaInStage 5 in stage 2 give a base of 13,
        /// a step of 1 and bounds 12 to 18.
        /// </summary>
        private void SetupNewStage()
        {
            currentStage++;
            inStage = true;
            GameGUIManager.instance.ShowMessage("Stage " + currentStage.ToString() + " Start!");
            subStageTime = stageTime / 5f;
            currentDifficultyBase = difficultyBase + ((currentStage - 1) * difficultyDeltaBetweenStage);
            difficultyDeltaSubStage = difficultyDeltaInStage / 5f;
            

            for (int i = 0; i < 7; i++)
            {
                subStageDifficulties[i] = currentDifficultyBase + ((i - 1) * difficultyDeltaSubStage);
            }
            currentSubStage = 0;
            // Opens sub-stage 1 with the window (bounds[0], bounds[2]), one step below and one
            // step above the base.
            SetupNewSubStage();

            // The chain may change spawnState here. The next spawn is drawn afterwards, so it
            // comes from the cache for the resulting state.
            spawnerMarkovChain.CheckSwitch();
            SetupNextSpawn();
        }

        /// <summary>
        /// Sub-stage n spans bounds n-1 to n+1, two steps wide, so adjacent windows overlap by one
        /// step. With bounds 9 to 15, sub-stage 1 allows (9, 11) and sub-stage 5 allows (13, 15).
        /// Reaching a sixth sub-stage starts the interval and leaves the last window in place.
        /// </summary>
        private void SetupNewSubStage()
        {
            currentSubStage++;
            if(currentSubStage > 5)
            {
                StageInterval();
                return;
            }
            difficultyAllowedMin = subStageDifficulties[currentSubStage - 1];
            difficultyAllowedMax = subStageDifficulties[currentSubStage + 1];
            difficultyTarget = difficultyAllowedMax;
        }

        /// <summary>
        /// While paused or before Init, nothing advances: neither the timers nor spawning.
        /// </summary>
        private void Update()
        {
            if (isInitialized && !RunManager.instance.paused)
            {
                if(inStage)
                {
                    subStageTimer += Time.deltaTime;
                    // Crossing subStageTime resets the timer to zero, dropping any overshoot, and
                    // moves to the next window; after the fifth window this becomes the stage
                    // interval.
                    if (subStageTimer > subStageTime)
                    {
                        subStageTimer = 0;
                        SetupNewSubStage();
                    }
                }
                else
                {
                    stageIntervalTimer += Time.deltaTime;
                    if (stageIntervalTimer > stageIntervalTime)
                    {
                        stageIntervalTimer = 0;
                        SetupNewStage();
                    }
                }
                
                if (!testMode)
                {
                    // Free budget: with difficultyTarget 11 and currentScreenRating 4 the delta is
                    // 7. A queued wave rated 6 then spawns, while one rated 8 waits for enemies to
                    // die or the target to rise.
                    currentRatingDelta = difficultyTarget - currentScreenRating;
                    if (currentRatingDelta > ratingNextWave && canSpawn && inStage)
                    {
                        Spawn();
                    }
                }
                else
                {
                    // In test mode the rating budget, canSpawn and inStage are all ignored, and
                    // the timer resets after each roll whether or not it spawned.
                    testTimer += Time.deltaTime;
                    if(testTimer > testSpawnCooldown)
                    {
                        if(HelperFunctions.ChanceChecker(cooldownChance))
                        {
                            Spawn();
                        }
                        testTimer = 0;
                    }
                }
            } 
        }

        /// <summary>
        /// Queues the next wave in randEnemyIndex, randFormation, randSpline and ratingNextWave.
        /// Outside test mode, the enemy, formation and rating come from GetCachedSpawn using the
        /// current window; in test mode, the rating comes from GetRatingNextWave for the test
        /// enemy.
        /// </summary>
        private void SetupNextSpawn()
        {
            if (!testMode)
            {
                GetCachedSpawn(out randEnemyIndex, out randLandEnemyIndex, out randFormation, difficultyAllowedMin, difficultyAllowedMax);
                if (enemies[randEnemyIndex].GetComponent<EnemyController>().preferredSplineIndices.Count == 0)
                {
                    // Random.Range with ints excludes the upper bound, so every spline index can
                    // be drawn.
                    randSplineIndex = Random.Range(0, splines.Count);
                    randSpline = splines[randSplineIndex];
                }
                else
                {
                    // Here randSplineIndex indexes the preference list, and the entry it picks is
                    // the index into splines.
                    randSplineIndex = Random.Range(0, enemies[randEnemyIndex].GetComponent<EnemyController>().preferredSplineIndices.Count);
                    randSpline = splines[enemies[randEnemyIndex].GetComponent<EnemyController>().preferredSplineIndices[randSplineIndex]];
                }
            }
            else
            {
                if (formationToTest == null)
                {
                    // With no fixed test formation, one of the test enemy's preferred formations
                    // is picked for each wave.
                    randFormationIndex = Random.Range(0, enemyToTest.GetComponent<EnemyController>().preferredFormations.Count);
                    randFormation = enemyToTest.GetComponent<EnemyController>().preferredFormations[randFormationIndex];
                    ratingNextWave = GetRatingNextWave(randFormation, enemyToTest);
                }
                else
                {
                    ratingNextWave = GetRatingNextWave(formationToTest, enemyToTest);
                }

                if (enemyToTest.GetComponent<EnemyController>().preferredSplineIndices.Count == 0)
                {
                    randSplineIndex = Random.Range(0, splines.Count);
                    randSpline = splines[randSplineIndex];
                }
                else
                {
                    randSplineIndex = Random.Range(0, enemyToTest.GetComponent<EnemyController>().preferredSplineIndices.Count);
                    randSpline = splines[enemyToTest.GetComponent<EnemyController>().preferredSplineIndices[randSplineIndex]];
                }
            }
        }

        /// <summary>
        /// Spawns at once, bypassing the rating budget, the cooldown and the queued choice. It
        /// neither reads nor changes Spawner state, so it works even when Init returned early for
        /// the tutorial.
        /// </summary>
        public void DirectSpawn(GameObject directFormation, GameObject directEnemy, CurvySpline directSpline)
        {
            GameObject _newFormation = Instantiate(directFormation, farPos, Quaternion.identity);
            _newFormation.GetComponent<FormationBase>().Init(directSpline, formationLeaderPrefab, directEnemy);
        }

        /// <summary>
        /// Instantiates the queued choice, then queues the next one and starts the cooldown. In
        /// test mode, the fixed test formation and spline take precedence when set; otherwise the
        /// queued random ones are used.
        /// </summary>
        private void Spawn()
        {
            if (!testMode)
            {
                GameObject _newFormation = Instantiate(randFormation, farPos, Quaternion.identity);
                _newFormation.GetComponent<FormationBase>().Init(randSpline, formationLeaderPrefab, enemies[randEnemyIndex]);
            }
            else
            {
                GameObject _newFormation;
                if (formationToTest == null)
                {
                    _newFormation = Instantiate(randFormation, farPos, Quaternion.identity);
                }
                else
                {
                    _newFormation = Instantiate(formationToTest, farPos, Quaternion.identity);
                }
                if (splineToTest == null)
                {
                    _newFormation.GetComponent<FormationBase>().Init(randSpline, formationLeaderPrefab, enemyToTest);
                }
                else
                {
                    _newFormation.GetComponent<FormationBase>().Init(splineToTest, formationLeaderPrefab, enemyToTest);
                }
            }
            SetupNextSpawn();
            canSpawn = false;
            // Invoke looks the method up by name, so renaming SpawnCooldown without updating this
            // string would leave canSpawn false.
            Invoke("SpawnCooldown", spawnCooldown);
        }


        private void SpawnCooldown()
        {
            canSpawn = true;
        }

        /// <summary>
        /// Weighted sum of an enemy's and a formation's ratings, which GetRatingNextWave multiplies
        /// by the formation's count.
        /// </summary>
        public float GetAdjustedRating(float enemyRating, float formationRating)
        {
            return (enemyRating * enemyRatingFactor) + (formationRating * formationRatingFactor);
        }

        /// <summary>
        /// Example: count 5, enemy rating 2, formation rating 1, enemyRatingFactor 1 and
        /// formationRatingFactor 0.5 give 5 × (2 + 0.5) = 12.5.
        /// </summary>
        public float GetRatingNextWave(GameObject formation, GameObject enemy)
        {
            float count = formation.GetComponent<FormationBase>().count;
            float adjustedRating = GetAdjustedRating(enemy.GetComponent<EnemyController>().baseEnemyDifficultyRating, formation.GetComponent<FormationBase>().formationDifficultyRating);

            return count * adjustedRating;
        }

        /// <summary>
        /// A value added here must later be subtracted through EnemyDeath for the budget in Update
        /// to recover.
        /// </summary>
        public void EnemySpawn(float adjustedRating)
        {
            currentScreenRating = currentScreenRating + adjustedRating;
        }

        public void EnemyDeath(float adjustedRating)
        {
            currentScreenRating = currentScreenRating - adjustedRating;
        }

        /// <summary>
        /// Only stops rating-gated spawning; Update then counts stageIntervalTime before starting
        /// the next stage.
        /// </summary>
        private void StageInterval()
        {
            inStage = false;
        }

        /// <summary>
        /// Picks a random option strictly inside (min, max). If none fits, it takes the hardest
        /// option below min, or the easiest one when none is below.
        /// </summary>
        private void GetCachedSpawn(out int enemyIndex, out int landEnemyIndex, out GameObject formation, float difficultyMin, float difficultyMax)
        {
            // The Markov chain's spawnState selects the cache. Ocean uses the ocean cache, Island
            // mixes island and air-only options, and any other state returns the first prefab of
            // each list.
            if(spawnerMarkovChain.spawnState == SpawnState.Ocean)
            {
                List<SpawnOption> _spawnOptions = cachedOceanSpawnOptions.FindAll(X => { return X.difficulty > difficultyMin && X.difficulty < difficultyMax; });
                if(_spawnOptions.Count > 0)
                {
                    SpawnOption _spawnOption = HelperFunctions.GetRandomFromList(_spawnOptions);
                    enemyIndex = _spawnOption.enemyIndex;
                    landEnemyIndex = _spawnOption.landEnemyIndex;
                    formation = _spawnOption.formation;
                    ratingNextWave = _spawnOption.difficulty;
                }
                else
                {
                    // If every option is at or above min, FindLastIndex finds nothing and the
                    // easiest option, the first, is taken.
                    SpawnOption _spawnOption = cachedOceanSpawnOptions[Mathf.Max(0, cachedOceanSpawnOptions.FindLastIndex(X => { return X.difficulty < difficultyMin; }))];
                    enemyIndex = _spawnOption.enemyIndex;
                    landEnemyIndex = _spawnOption.landEnemyIndex;
                    formation = _spawnOption.formation;
                    ratingNextWave = _spawnOption.difficulty;
                }
            }
            else if (spawnerMarkovChain.spawnState == SpawnState.Island)
            {
                // A result of 0 asks for an island wave. Any other result, or an island still at z
                // 10 or beyond, falls through to the air-only cache below.
                int _airVsLand = islandVsAirDPDF.Random();
                if (_airVsLand == 0)
                {
                    if (lastSpawnedIslandTransform == null)
                    {
                        List<SpawnOption> _spawnOptions = cachedIslandSpawnOptions.FindAll(X => { return X.difficulty > difficultyMin && X.difficulty < difficultyMax; });

                        if (_spawnOptions.Count > 0)
                        {
                            SpawnOption _spawnOption = HelperFunctions.GetRandomFromList(_spawnOptions);
                            enemyIndex = _spawnOption.enemyIndex;
                            landEnemyIndex = _spawnOption.landEnemyIndex;
                            formation = _spawnOption.formation;
                            ratingNextWave = _spawnOption.difficulty;
                        }
                        else
                        {
                            // Example: sorted difficulties 3, 5, 8 and 12 with a window of (9, 11)
                            // hold nothing inside, so the last one below 9, rated 8, is taken.
                            SpawnOption _spawnOption = cachedIslandSpawnOptions[Mathf.Max(0, cachedIslandSpawnOptions.FindLastIndex(X => { return X.difficulty < difficultyMin; }))];
                            enemyIndex = _spawnOption.enemyIndex;
                            landEnemyIndex = _spawnOption.landEnemyIndex;
                            formation = _spawnOption.formation;
                            ratingNextWave = _spawnOption.difficulty;
                        }

                        return;
                    }

                    // Reached only when an island was spawned before; a new island is allowed once
                    // that one has moved below z 10.
                    if (lastSpawnedIslandTransform != null)
                    {
                        if (lastSpawnedIslandTransform.position.z < 10)
                        {
                            List<SpawnOption> _spawnOptions = cachedIslandSpawnOptions.FindAll(X => { return X.difficulty > difficultyMin && X.difficulty < difficultyMax; });

                            if (_spawnOptions.Count > 0)
                            {
                                SpawnOption _spawnOption = HelperFunctions.GetRandomFromList(_spawnOptions);
                                enemyIndex = _spawnOption.enemyIndex;
                                landEnemyIndex = _spawnOption.landEnemyIndex;
                                formation = _spawnOption.formation;
                                ratingNextWave = _spawnOption.difficulty;
                            }
                            else
                            {
                                SpawnOption _spawnOption = cachedIslandSpawnOptions[Mathf.Max(0, cachedIslandSpawnOptions.FindLastIndex(X => { return X.difficulty < difficultyMin; }))];
                                enemyIndex = _spawnOption.enemyIndex;
                                landEnemyIndex = _spawnOption.landEnemyIndex;
                                formation = _spawnOption.formation;
                                ratingNextWave = _spawnOption.difficulty;
                            }

                            return;
                        }
                    }

                }
                // Air-only choice, used when the roll is not 0 or the previous island has not
                // passed z 10.
                List<SpawnOption> _spawnOptionAir = cachedOnlyAirSpawnOptions.FindAll(X => { return X.difficulty > difficultyMin && X.difficulty < difficultyMax; });
                if (_spawnOptionAir.Count > 0)
                {
                    SpawnOption _spawnOption = HelperFunctions.GetRandomFromList(_spawnOptionAir);
                    enemyIndex = _spawnOption.enemyIndex;
                    landEnemyIndex = _spawnOption.landEnemyIndex;
                    formation = _spawnOption.formation;
                    ratingNextWave = _spawnOption.difficulty;
                }
                else
                {
                    SpawnOption _spawnOption = cachedOnlyAirSpawnOptions[Mathf.Max(0, cachedOnlyAirSpawnOptions.FindLastIndex(X => { return X.difficulty < difficultyMin; }))];
                    enemyIndex = _spawnOption.enemyIndex;
                    landEnemyIndex = _spawnOption.landEnemyIndex;
                    formation = _spawnOption.formation;
                    ratingNextWave = _spawnOption.difficulty;
                }

                return;
            }
            else
            {
                // This branch sets only the out parameters, so ratingNextWave keeps whatever the
                // previous choice left there.
                enemyIndex = 0;
                landEnemyIndex = -1;
                formation = formations[0];
            }

        }

    }
}
