using UnityEngine;

public class SwordParticlesDeactive : MonoBehaviour
{
    public float timer;
    public float timerMax;

    // Start is called before the first frame update
    void Start()
    {
        timer = timerMax;
    }

    // Update is called once per frame
    void Update()
    {

        // Counts per frame, so timerMax 5 destroys this after 50 frames.
        timer -= .1f;
        if (timer <= 0)
        {
            Destroy(gameObject);
        }
    }
}
