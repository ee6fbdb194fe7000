/*
 * Every 20 seconds switches the active pool object to a randomly chosen one; nothing changes
 * before the first interval ends.
 */
using UnityEngine;

public class TriBeam : MonoBehaviour
{
    public GameObject[] objectPool;
    float repeatTime = 20f;
    private int currentIndex = 0;
    private float elapsedTime = 0f;

    void Update()
    {
        elapsedTime += Time.deltaTime;
        if (elapsedTime >= repeatTime)
        {
            NewRandomObject();
            // Subtracting keeps the overshoot, so 20.03 seconds leaves 0.03 and the interval does
            // not drift.
            elapsedTime -= repeatTime;
        }
    }
    public void NewRandomObject()
    {
        int newIndex = Random.Range(0, objectPool.Length);
        objectPool[currentIndex].SetActive(false);
        currentIndex = newIndex;
        objectPool[currentIndex].SetActive(true);
    }
}
