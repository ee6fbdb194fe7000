using UnityEngine;

public class BombSploder : MonoBehaviour
{
    private float countdown;
    public float timer = 2f;
    public float force = 20f;
    private bool boom;

    public GameObject particles;

    // Start is called before the first frame update
    void Start()
    {
        countdown = timer;
    }

    // Update is called once per frame
    void Update()
    {
        countdown -= Time.deltaTime;
        // Moves force units per second along its own forward axis. With the defaults it travels
        // about 40 units before exploding.
        transform.position += transform.forward * force * Time.deltaTime;

        if (countdown <= 0f && !boom)  
        {
            GoneBoom();
        }
    }
    void GoneBoom()
    {
        // The particle copy removes itself after 1.5 seconds, independent of this bomb.
        Destroy(Instantiate(particles, transform.position, transform.rotation), 1.5f);
        boom = true;
        Destroy(gameObject);
    }
}
