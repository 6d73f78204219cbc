/*
 * Creates an enemy from enemyPrefabs and places it on a horizontal circle of spawnRadius around
 * offsetCenter, facing the centre. It then gives the enemy the chosen entry from the
 * MovementPatterns asset, with both indices supplied by the caller.
 */
using System.Collections.Generic;
using UnityEngine;
using MELVANIA.External;

public class EnemySpawnController : MonoBehaviour
{
    public float spawnRadius;
    public MovementPatterns movementPatterns;
    public List<GameObject> enemyPrefabs;

    private Vector3 spawnPos;
    private Vector3 spawnDirection;
    private Quaternion spawnRotation;

    public Vector3 offsetCenter;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SpawnEnemy(int movementType, int enemyType)
    {
        GameObject _newEnemy = Instantiate(enemyPrefabs[enemyType]);

        // Normalizing a random point inside the unit circle puts it on the circle's edge, and the
        // 2D y is moved into z so the circle lies on the XZ plane; e.g. (0.6, 0.8) with radius 10
        // becomes (6, 0, 8) before the offset.
        spawnPos = Random.insideUnitCircle.normalized * spawnRadius;
        spawnPos.z = spawnPos.y;
        spawnPos.y = 0;
        spawnPos += offsetCenter;
        spawnDirection = offsetCenter - spawnPos;
        spawnRotation = Quaternion.LookRotation(spawnDirection, Vector3.up);

        _newEnemy.transform.position = spawnPos;
        _newEnemy.transform.rotation = spawnRotation;

        _newEnemy.GetComponent<EnemyController>().movementPattern = movementPatterns.movementPatterns[movementType];
    }
}
