using UnityEngine;

public class RandomChanceDrop : MonoBehaviour
{
    private KillCounter killCounter;


    // Start is called before the first frame update
    void Start()
    {
        killCounter = FindObjectOfType<KillCounter>();
    }

    void OnTriggerEnter(Collider col)
    {
        // Touching the player sets the axe flag; nothing here removes this pickup.
        if (col.tag == "Player")
        {
            killCounter.axe = true;
        }
    }
}
