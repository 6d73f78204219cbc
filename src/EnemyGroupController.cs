/*
 * Spawns enemyPrefab copies at this object's position and rotation, one every delay seconds, and
 * passes this object's movementPattern to each copy. Once count copies exist it destroys itself.
 * Start also sets up health and a 1×1 health-bar texture inherited from the External
 * EnemyController.
 */
using UnityEngine;
using MELVANIA.External;

public class EnemyGroupController : EnemyController
{
    public GameObject enemyPrefab;
    public int count;
    public float delay;
    private int currentCount;

    // Start is called before the first frame update
    void Start()
    {
        currentHealth = maxHealth;
        screenHeight = Screen.height;

        healthBarTex = new Texture2D(1, 1);
        healthBarTex.SetPixel(1, 1, Color.white);

        SpawnEnemy();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    private void SpawnEnemy()
    {
        GameObject _newEnemy =  Instantiate(enemyPrefab, transform.position, transform.rotation);
        _newEnemy.GetComponent<EnemyController>().movementPattern = movementPattern;

        currentCount++;
        // The check comes after the first Instantiate, so a count of 0 or 1 still yields one
        // spawn.
        if(currentCount < count)
        {
            Invoke("SpawnEnemy", delay);
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
