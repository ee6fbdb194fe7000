using UnityEngine;

public class DeathBloomsLookAtPlayer : MonoBehaviour
{
    public Transform target;

    void Start()
    {
        target = GameObject.FindWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        var rotation = Quaternion.LookRotation(target.position - transform.position);
        // Clearing x and z keeps the turn around the vertical axis, so the object does not tilt
        // toward the player.
        rotation.x = 0f;
        rotation.z = 0f;
        // Turns 3 * deltaTime of the way each frame, so the turn is smooth.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Mathf.Clamp01(3f * Time.deltaTime));
    }
}
