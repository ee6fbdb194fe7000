/*
 * Tracks a boss's hit points from sword contacts and steps its animator through phases as they
 * fall. Each hit by an object tagged PlayerSword spawns a body part and a sword effect, raises the
 * static enemyKilledCount event, plays a sound and takes one point. Update fires every trigger
 * whose threshold is reached, so lower phases also refire all earlier ones.
 */
using UnityEngine;

public class EnemyBossHealth : MonoBehaviour
{
    public GameObject bodyPart;
    public GameObject portal;
    public GameObject teleportPlayer;
    public GameObject dealtDamageShield;
    public GameObject swordEffect;

    public Transform spawnEffects;
    Transform player;

    /// <summary>
    /// Starting with an empty delegate lets it be invoked on each hit even when nothing has
    /// subscribed.
    /// </summary>
    public static event System.Action enemyKilledCount = delegate { };

    public int health;
    public Animator anim;

    public Animator gateAnim;

    public AudioSource soundPlayer;
    public AudioSource soundShield;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        anim = anim.GetComponent<Animator>();
        gateAnim = gateAnim.GetComponent<Animator>();
    }

    void Update()
    {
        if(health <= 35)
        {
            anim.SetTrigger("StartingPhase");
        }
        if (health <= 28)
        {
            anim.SetTrigger("PhaseOne");
        }
        if (health <= 20)
        {
            anim.SetTrigger("PhaseTwo");
        }
        if (health <= 11)
        {
            anim.SetTrigger("PhaseThree");
        }
        if (health <= 5)
        {
            anim.SetTrigger("PhaseFour");
        }
        // Runs every frame once health reaches 0, and hits still lower health below 0, which keeps
        // this true.
        if (health <= 0)
        {
            anim.SetTrigger("Dead");
            gateAnim.SetTrigger("Open");
            portal.SetActive(true);
            teleportPlayer.SetActive(true);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if(col.tag == "PlayerSword")
        {
            Instantiate(bodyPart, spawnEffects.position, spawnEffects.rotation);
            Instantiate(swordEffect, transform.position, Quaternion.identity);
            enemyKilledCount();
            soundPlayer.Play();
            health--;
        }
    }
}
