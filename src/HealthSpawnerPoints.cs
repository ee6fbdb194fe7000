/*
 * Spawns a health pickup and a particle effect here repeatedly, after a random delay each time.
 */
using UnityEngine;

public class HealthSpawnerPoints : MonoBehaviour
{
    public float minTimer, maxTimer;
    private float time, spawnTime;

    public GameObject particles;
    public GameObject hp;

    // Start is called before the first frame update
    void Start()
    {
        SetRandTime();
        // Counting from minTimer toward a spawnTime in [minTimer, maxTimer) makes each wait
        // spawnTime minus minTimer: with 5 and 10 and spawnTime 8, 3 seconds.
        time = minTimer;
    }

    void FixedUpdate()
    {
        time += Time.deltaTime;
        if(time >= spawnTime) {
            SpawnObject();
            SetRandTime();
        }
    }

    void SpawnObject() {
        time = minTimer;
        Instantiate(hp, transform.position, hp.transform.rotation);
        Instantiate(particles, transform.position, particles.transform.rotation);
    }

    void SetRandTime() {
        spawnTime = Random.Range(minTimer, maxTimer);
    }
}
