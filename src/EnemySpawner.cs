/*
 * Spawns regular enemies from this object's position on a coroutine and a boss at bossPoint once a
 * count is reached. After startWait, waitSpawner spawns a random enemy and matching effect, counts
 * it, then waits a delay that Update re-rolls each frame between spawnLeastWait and spawnMostWait.
 * When enemySpawned reaches maxEnemy, Update spawns a boss and resets the count.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public GameObject[] enemy;
    public GameObject[] boss;
    public GameObject[] particleEffect;
    public Transform bossPoint;
    public int maxEnemy = 32;

    public float spawnWait;
    public float spawnMostWait;
    public float spawnLeastWait;
    public int startWait;
    public int enemySpawned;

    public bool stop;

    int randEnemy;
    void Start()
    {
        StartCoroutine(waitSpawner());
    }

    void Update()
    {
        spawnWait = Random.Range(spawnLeastWait, spawnMostWait);
        

        if (maxEnemy <= enemySpawned)
        {
            stop = true;
            if(stop == true)
            {
                // The integer overload excludes the upper bound, so this picks index 0 or 1 and
                // only the first two entries of each array are used.
                randEnemy = Random.Range(0, 2);

                Instantiate(boss[randEnemy], bossPoint.position, bossPoint.rotation);
                Instantiate(particleEffect[randEnemy], bossPoint.position, bossPoint.rotation);
                enemySpawned = 0;
                // stop goes back to false within the same call, so the coroutine's loop condition
                // still sees false and regular spawning carries on.
                stop = false;
            }        
        }
        else
            {
                stop = false;
            }
    }
    IEnumerator waitSpawner()
    {
        yield return new WaitForSeconds(startWait);

        while (!stop)
        {
            randEnemy = Random.Range(0, 2);

            Instantiate(particleEffect[randEnemy], transform.position, transform.rotation);
            Instantiate(enemy[randEnemy], transform.position, transform.rotation);
            enemySpawned++;
            yield return new WaitForSeconds(spawnWait);
        }

    }
}
