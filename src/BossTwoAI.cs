/*
 * Drives a boss's phase animations from its health and lowers that health on sword hits. Update
 * sets Animator triggers as health crosses fixed thresholds and, at zero or below, activates
 * portal and teleportPlayer; OnTriggerEnter takes one point for each entry of a collider tagged
 * PlayerSword.
 */
using UnityEngine;
using System;

public class BossTwoAI : MonoBehaviour
{
    /// <summary>
    /// The empty delegate lets each sword hit raise this event even when nothing has subscribed.
    /// </summary>
    public static event Action enemyKilledCount = delegate { };

    public GameObject bodyPart, portal, teleportPlayer, dealtDamageShield, swordEffect;
    public Transform spawnEffects;
    Transform player;

    public int health;

    public Animator anim;

    public AudioSource soundPlayer, soundShield;

    // Start is called before the first frame update
    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        anim = anim.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // The checks are independent, so at health 10 StartingPhase, PhaseOne and PhaseTwo are all
        // set, and they are set again every frame.
        if (health <= 35)
        {
            anim.SetTrigger("StartingPhase");

        }

        if (health <= 25)
        {
            anim.SetTrigger("PhaseOne");
        }

        if (health <= 12)
        {
            anim.SetTrigger("PhaseTwo");
        }

        if (health <= 0)
        {
            anim.SetTrigger("Dead");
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
            health -= 1;
        }
    }
}
