/*
 * Fires projectile from gunProPos1 on a right click when the fireRate cooldown has passed, playing
 * the RightMouse_Click animation and a sound.
 */
using UnityEngine;

public class GunRight : MonoBehaviour
{
    public float timer;
    public float timerMax;

    public Animator anim;

    public Transform gunProPos1;

    public float fireRate = 0.9f;

    public GameObject projectile;

    public AudioSource sound;

    private float nextFire;

    private void Start()
    {
        timer = timerMax;
        anim = anim.GetComponent<Animator>();
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(1) && Time.time > nextFire)
        {
            nextFire = Time.time + fireRate;
            anim.SetTrigger("RightMouse_Click");
            sound.Play();
            Pew();
            timer = timerMax;
        }
    }
    void Pew()
    {
        // The shot takes gunProPos1's rotation, so its facing comes from that transform.
        Instantiate(projectile, gunProPos1.position, gunProPos1.rotation);
    }
}
