/*
 * Plays sword animations and a sound from mouse input: releasing a button triggers its click
 * animation, while holding it counts the timer down and fires a hold animation each time the timer
 * runs out.
 */
using UnityEngine;



public class PlayerSword : MonoBehaviour
{
    public float timer;
    public float timerMax;
    public Animator anim;
    public AudioSource sound;

    void Start()
    {
        timer = timerMax;
        anim = anim.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonUp(1))
        {
            anim.SetTrigger("LeftMouse_Click");
            sound.Play();
            timer = timerMax;
        }
        else if (Input.GetMouseButton(1))
        {
            // Drops by 0.1 per frame rather than per second, so with timerMax 3 the hold animation
            // fires after 30 held frames.
            timer -= .1f;
            if (timer <= 0)
            {
                anim.SetTrigger("LeftMouse_HoldThrow");
                sound.Play();
                timer = timerMax;
            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            anim.SetTrigger("RightMouse_Click");
            sound.Play();
            timer = timerMax;
        }
        else if (Input.GetMouseButton(0))
        {
            // Both buttons share this one timer, so holding both drains it twice as fast each
            // frame.
            timer -= .1f;
            if (timer <= 0)
            {
                anim.SetTrigger("RightMouse_Hold");
                sound.Play();
                timer = timerMax;
            }
        }
    }


}
