using System.Collections.Generic;
using UnityEngine;
using MELVANIA.Enums;

namespace MELVANIA.Misc
{
    /// <summary>
    /// Scene pool for bullets, pickups, explosions, clouds and EMP blasts. Pooled objects return
    /// by turning themselves off; a Get call turns an inactive one of the same prefab back on, or
    /// instantiates a new one and keeps it.
    /// </summary>
    public class Pooler : MonoBehaviour
    {
        public static Pooler instance;

        /// <summary>
        /// Prefab arrays are indexed by the enum value, so entry 0 (None) can stay empty.
        /// </summary>
        public GameObject[] bulletPrefabs;
        public GameObject[] pickupPrefabs;
        public GameObject[] explosionPrefabs;
        public GameObject cloudPrefab;
        public GameObject empBlastPrefab;

        /// <summary>
        /// Every object made so far, grouped by the prefab it was made from.
        /// </summary>
        private Dictionary<GameObject, List<GameObject>> pools = new Dictionary<GameObject, List<GameObject>>();

        private void Awake()
        {
            instance = this;
        }

        public GameObject GetBullet(BulletType bulletType)
        {
            return Get(bulletPrefabs[(int)bulletType]);
        }

        public GameObject GetPickup(PickupType pickupType)
        {
            return Get(pickupPrefabs[(int)pickupType]);
        }

        public GameObject GetExplosion(ExplosionType explosionType)
        {
            return Get(explosionPrefabs[(int)explosionType]);
        }

        public GameObject GetCloud()
        {
            return Get(cloudPrefab);
        }

        public GameObject GetEmpBlast()
        {
            return Get(empBlastPrefab);
        }

        /// <summary>
        /// The returned object is active but keeps its last position; callers place it.
        /// </summary>
        private GameObject Get(GameObject prefab)
        {
            List<GameObject> pool;
            if (!pools.TryGetValue(prefab, out pool))
            {
                pool = new List<GameObject>();
                pools.Add(prefab, pool);
            }

            for (int i = 0; i < pool.Count; i++)
            {
                if (!pool[i].activeSelf)
                {
                    pool[i].SetActive(true);
                    return pool[i];
                }
            }

            GameObject newObject = Instantiate(prefab);
            newObject.SetActive(true);
            pool.Add(newObject);
            return newObject;
        }
    }
}
