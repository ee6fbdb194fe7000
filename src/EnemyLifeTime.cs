using UnityEngine;

public class EnemyLifeTime : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Removes the enemy about sixty seconds after it first updates.
        Destroy(gameObject, 60);
    }
}
