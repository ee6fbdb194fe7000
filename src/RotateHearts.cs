using UnityEngine;

public class RotateHearts : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Spins 100 degrees per second on Y, one full turn in 3.6 s, slowed by time scale.
        transform.Rotate(new Vector3(0, 100, 0) * Time.deltaTime);
    }
}
