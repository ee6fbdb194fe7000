using UnityEngine;

public class TeleportPlayerAround : MonoBehaviour
{

    //use set position to move the player to wherever i tell it to
    public GameObject actualPlayerOb;
    public GameObject previousArea;
    public Transform arenaOneSpawn;
    public float xPosition;
    public float yPosition;
    public float zPosition;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            other.transform.position = new Vector3(xPosition, yPosition, zPosition);
        }
    }

    /// <summary>
    /// Any solid collision, with no tag check, sends the assigned player to the same fixed
    /// coordinates as the trigger.
    /// </summary>
    private void OnCollisionEnter(Collision col)
    {
        actualPlayerOb.transform.position = new Vector3(xPosition, yPosition, zPosition);
    }
}
