using UnityEngine;

public class SeeYouSpaceCowboyBANG : MonoBehaviour
{

    public float force = 200f;
    private Rigidbody rb;

    // Start is called before the first frame update
    void Awake()
    {
        rb = GetComponent<Rigidbody>();
    }

    // Update is called once per frame
    void Update()
    {
        // Moves by transform, not physics, so force acts as a speed: 200 units per second.
        transform.position += transform.forward * force * Time.deltaTime;
        Destroy(gameObject, 2);
    }

    /// <summary>
    /// Terrain or enemy contact removes the bullet at once.
    /// </summary>
    private void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Terrain")
        {
            Destroy(gameObject);
        }
        if (col.gameObject.tag == "Enemy")
        {
            Destroy(gameObject);
        }
    }
}
