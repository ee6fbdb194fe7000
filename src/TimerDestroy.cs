using UnityEngine;

public class TimerDestroy : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Removes this object about two seconds after its first frame.
        Destroy(this.gameObject, 2f);
    }
}
