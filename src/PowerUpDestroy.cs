using UnityEngine;

public class PowerUpDestroy : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Removes this pickup about ten seconds after its first frame.
        Destroy(this.gameObject, 10f);
    }
}
