/*
 * Fires one of two projectile prefabs from bombPos, a left click spawning projectile and a right
 * click spawning projectile2, each with an animator trigger and a sound. Both buttons share one
 * nextFire cooldown, and spawned objects face this object's rotation.
 */
using UnityEngine;

public class BombShoot : MonoBehaviour
{
    public float timer;
    public float timerMax;

    public Animator anim;

    public Transform bombPos;

    public float fireRate = 0.9f;

    public GameObject projectile;
    public GameObject projectile2;

    public AudioSource sound;

    private float nextFire;

    private void Start()
    {
        timer = timerMax;
        // anim must already be assigned in the inspector, because GetComponent is called on it.
        anim = anim.GetComponent<Animator>();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && Time.time > nextFire) 
        {
            nextFire = Time.time + fireRate;
            anim.SetTrigger("LeftMouse_Click");
            sound.Play();
            Pew();
            timer = timerMax;
        }
        // Because this check uses the nextFire just set by a left click, pressing both buttons in
        // one frame fires only the left shot.
        if (Input.GetMouseButtonDown(1) && Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;
            anim.SetTrigger("RightMouse_Click");
            sound.Play();
            PewTwo();
            timer = timerMax;
        }
    }

    void Pew()
    {
        Instantiate(projectile, bombPos.position, transform.rotation);
    }

    void PewTwo()
    {
        Instantiate(projectile2, bombPos.position, transform.rotation);
    }
}
