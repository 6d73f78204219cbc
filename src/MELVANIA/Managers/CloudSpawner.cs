/*
 * Spawns pooled clouds at random horizontal positions once initialized. Update counts frames and,
 * each time the count passes cyclesBeforeSpawn, resets it and rolls HelperFunctions.ChanceChecker
 * with chance. On success SpawnCloud takes a cloud from Pooler, places it and calls its Init.
 */
using UnityEngine;
using MELVANIA.Misc;

namespace MELVANIA.Managers
{
    public class CloudSpawner : MonoBehaviour
    {
        public static CloudSpawner instance;
        bool isInitialized = false;

        /// <summary>
        /// A roll happens every cyclesBeforeSpawn + 1 frames because the test is strict: with 3 the
        /// count reaches 4, resets, and rolls.
        /// </summary>
        public int cyclesBeforeSpawn;
        public float chance;

        public Vector3 cloudSpawnPointLeft;
        public Vector3 cloudSpawnPointRight;

        int currentCycles;

        // Use this for initialization
        void Awake()
        {
            //set Instance
            instance = this;
        }

        /// <summary>
        /// Nothing spawns until this is called, since Update checks the flag first.
        /// </summary>
        public void Init()
        {
            isInitialized = true;
        }

        // Use this for initialization
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (isInitialized)
            {
                currentCycles++;
                if (currentCycles > cyclesBeforeSpawn)
                {
                    currentCycles = 0;

                    //cloud chance
                    if (HelperFunctions.ChanceChecker(chance))
                    {
                        SpawnCloud();

                    }

                }
            }

        }

        void SpawnCloud()
        {
            //spawn in new cloud
            float xPos = UnityEngine.Random.Range(cloudSpawnPointLeft.x, cloudSpawnPointRight.x);

            GameObject newCloud = Pooler.instance.GetCloud();
            // Y is fixed at 0 and z comes from the left point; only x is randomized between the
            // two points' x values.
            newCloud.transform.position = new Vector3(xPos, 0f, cloudSpawnPointLeft.z);

            //initialize it
            newCloud.GetComponent<CloudController>().Init();

        }


    }
}
