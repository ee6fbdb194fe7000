/*
 * Spawns one randomly chosen power-up at this object's position and rotation, then destroys this
 * object one second later.
 */
using UnityEngine;

public class RandomPowerUp : MonoBehaviour
{
    public GameObject[] powerUps;
    int randomInt;

    void Start()
    {
        RandomSpawn();
        Destroy(gameObject, 1);
    }

    void RandomSpawn()
    {
        // The integer Range excludes its upper bound, so every index is valid.
        randomInt = Random.Range(0, powerUps.Length);

        Instantiate(powerUps[randomInt], transform.position, transform.rotation);
    }
}
