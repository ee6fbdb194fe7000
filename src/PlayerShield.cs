/*
 * Drives the animator's Blocking flag from the Q key, setting it on press and clearing it on
 * release.
 */
using UnityEngine;



public class PlayerShield : MonoBehaviour
{
    public float timer;
    public float timerMax;
    public Animator anim;

    void Start()
    {
        timer = timerMax;
        // Requires anim to be assigned beforehand, since it is replaced by the Animator on that
        // same object.
        anim = anim.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
        {
            anim.SetBool("Blocking", true);
            timer = timerMax;
        }
        if (Input.GetKeyUp(KeyCode.Q))
        {
            anim.SetBool("Blocking", false);
            timer = timerMax;
        }

    }
}
