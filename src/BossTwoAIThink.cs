/*
 * Combines a boss's health phases and sword damage with NavMesh movement around the player. Each
 * frame Update first runs FollowPlayer, which turns the boss toward the player and picks chase,
 * stop-and-swing or back-off from the current distance. It then sets phase triggers from health
 * thresholds, and at zero or below it activates portal and teleportPlayer. OnTriggerEnter lowers
 * health by one for each entry of a collider tagged PlayerSword.
 */
using UnityEngine;
using System;

public class BossTwoAIThink : MonoBehaviour
{
    public static event Action enemyKilledCount = delegate { };

    public float speed;

    Transform player;
    public float range;

    public Animator anim;

    public float viewDist;
    public float attackDist;

    UnityEngine.AI.NavMeshAgent navMeshAgent;

    public GameObject bodyPart, portal, teleportPlayer, dealtDamageShield, swordEffect;
    public Transform spawnEffects;
    public int health;

    public AudioSource soundPlayer, soundShield;

    /// <summary>
    /// Scale of the retreat offset: at 1 the retreat point lies as far behind the boss as the
    /// player is in front.
    /// </summary>
    int multiplier = 1;

    // Start is called before the first frame update
    void Start()
    {
        navMeshAgent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        anim = anim.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        FollowPlayer();

        if (health <= 35)
        {
            anim.SetTrigger("StartingPhase");
            
        }

        if(health <= 25)
        {
            anim.SetTrigger("PhaseOne");
        }

        if(health <= 12)
        {
            anim.SetTrigger("PhaseTwo");
        }

        if(health <= 0)
        {
            anim.SetTrigger("Dead");
            portal.SetActive(true);
            teleportPlayer.SetActive(true);
        }
    }

    void FollowPlayer()
    {
        Quaternion rotation = Quaternion.LookRotation(player.transform.position - transform.position);
        // With t = Time.deltaTime, each frame closes that fraction of the remaining angle, about
        // 1/60 at 60 fps.
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 1 * Time.deltaTime);

        if (Vector3.Distance(transform.position, player.position) > viewDist)
        {
            navMeshAgent.SetDestination(player.transform.position);
            navMeshAgent.isStopped = false;
            
        }

        if (Vector3.Distance(transform.position, player.position) < attackDist)
        {
            navMeshAgent.isStopped = true;
            anim.SetTrigger("Swing");
        }

        // This runs after the attack branch, so when the distance is below both attackDist and
        // range, the same frame restarts the agent and clears Swing.
        if (Vector3.Distance(transform.position, player.position) < range)
        {
            // The point mirrors the player through the boss: a boss at (0,0,0) and a player at
            // (3,0,0) give (-3,0,0).
            Vector3 newPosition = transform.position + (transform.position - player.position) * multiplier;     // based off the enemy position, will take them in the dirrection the player is not in.

            if (Vector3.Distance(transform.position, player.position) < range)
            {
                navMeshAgent.SetDestination(newPosition);
            }
            navMeshAgent.isStopped = false;

            anim.SetTrigger("Idle");

            anim.ResetTrigger("Swing");
            
        }
       
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "PlayerSword")
        {
            Instantiate(bodyPart, spawnEffects.position, spawnEffects.rotation);
            Instantiate(swordEffect, transform.position, Quaternion.identity);
            enemyKilledCount();
            soundPlayer.Play();
            health -= 1;
        }
    }


}
