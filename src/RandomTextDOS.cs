/*
 * Shows one random text object from the array at a time, changing it after 20 seconds and then
 * every 30 seconds.
 */
using UnityEngine;

public class RandomTextDOS : MonoBehaviour
{
    public float timeLeft = 20f;
    public GameObject[] randomText;
    private int currentIndex = 0;
    public bool timeDone;

    void Start()
    {
        RandomSpawn();
        // Hides the text just picked, so nothing from the array shows until the first timer runs
        // out.
        randomText[currentIndex].SetActive(false);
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
                timeLeft = 30f;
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
