/*
 * Runs a self-rescheduling spawn loop. Start makes the first SpawnEnemy call, and each call rolls
 * against chance. On success it picks random enemy and movement indices and hands them to
 * EnemySpawnController. It then schedules itself again after cooldown, whether or not anything
 * spawned.
 */
using UnityEngine;

public class EnemeySpawner : MonoBehaviour
{
    public EnemySpawnController enemySpawnController;
    
    public float cooldown;
    public float chance;
    
    public int enemyTypeCount;
    public int movementTypeCount;
    
    private int randEnemy;
    private int randMovement;
    
    // Start is called before the first frame update
    void Start()
    {
        SpawnEnemy();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void SpawnEnemy()
    {
        if(ChanceChecker(chance))
        {
            // Random.Range with int arguments excludes the upper bound, so indices run from 0 to
            // enemyTypeCount - 1 and 0 to movementTypeCount - 1.
            randEnemy = Random.Range(0, enemyTypeCount);
            randMovement = Random.Range(0, movementTypeCount);
            enemySpawnController.SpawnEnemy(randMovement, randEnemy);
        }
        
        Invoke("SpawnEnemy", cooldown);
    }

    public bool ChanceChecker(float chance)
    {
        float _rand = Random.Range(0f, 1f);
        if(_rand < chance)
        {
            return true;
        }

        return false;
    }
}
