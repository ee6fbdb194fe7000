/*
 * Shows one random text object from the array at a time, starting at once, changing after five
 * seconds and then every 45 seconds.
 */
using UnityEngine;

public class RandomTextShouts : MonoBehaviour
{
    public float timeLeft = 5f;
    public GameObject[] randomText;
    private int currentIndex = 0;
    public bool timeDone;

    void Start()
    {
        RandomSpawn();
    }

    void Update()
    {
        timeLeft -= Time.deltaTime;
        if (timeLeft < 0)
        {
            timeDone = true;
            RandomSpawn();
            if (timeDone)
            {
                timeLeft = 45f;
                timeDone = false;
            }
        }
    }

    void RandomSpawn()
    {
        // The pick can repeat the current index, leaving the same text visible.
        int newIndex = Random.Range(0, randomText.Length);
        randomText[currentIndex].SetActive(false);
        currentIndex = newIndex;
        randomText[currentIndex].SetActive(true);
    }
}
