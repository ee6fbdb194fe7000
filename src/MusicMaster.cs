/*
 * Switches which pool object is active to a random one at start, again after five seconds, and
 * then every 150 seconds.
 */
using UnityEngine;

public class MusicMaster : MonoBehaviour
{
    public float timeLeft = 5f;
    public GameObject[] objectPool;
    private int currentIndex = 0;
    public bool timeDone;

    void Start()
    {
        NewRandomObject();
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft < 0)
        {
            timeDone = true;
            NewRandomObject();
            if (timeDone)
            {
                timeLeft = 150f;
                timeDone = false;
            }
        }
    }

    public void NewRandomObject()
    {
        // The pick can equal the current index, in which case that object is switched off and
        // straight back on.
        int newIndex = Random.Range(0, objectPool.Length);
        // On the first call this turns off the object at index 0, whatever was active before.
        objectPool[currentIndex].SetActive(false);
        currentIndex = newIndex;
        objectPool[currentIndex].SetActive(true);
    }
}
