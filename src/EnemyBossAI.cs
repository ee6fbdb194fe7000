/*
 * Drives a boss that chases the player like EnemyAi and picks animator phase triggers from a
 * health value. Each frame FollowPlayer turns toward the player and starts or stops the
 * NavMeshAgent by distance, then BossHealth fires every trigger whose threshold the health has
 * reached.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyBossAI : MonoBehaviour
{
    public float speed;
    Transform player;
    public Animator anim;
    public float viewDist;
    public float attackDist;
    /// <summary>
    /// Static, so every EnemyBossAI shares one value; as an int it starts at 0, so until something
    /// assigns it every check in BossHealth passes, including Dead.
    /// </summary>
    public static int health;
    private NavMeshAgent navMeshAgent;

    void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        anim = anim.GetComponent<Animator>();
    }

    void Update()
    {
        FollowPlayer();
        BossHealth();
    }

    private void BossHealth()
    {
        // The checks are not exclusive: at health 3, StartingPhase through PhaseFour all fire, and
        // they fire again every frame while the value holds.
        if(health <= 7)
        {
            anim.SetTrigger("StartingPhase");
        }
        if (health <= 6)
        {
            anim.SetTrigger("PhaseOne");
        }
        if (health <= 5)
        {
            anim.SetTrigger("PhaseTwo");
        }
        if (health <= 4)
        {
            anim.SetTrigger("PhaseThree");
        }
        if (health <= 3)
        {
            anim.SetTrigger("PhaseFour");
        }
        if (health <= 2)
        {
            anim.SetTrigger("PhaseFive");
        }
        if (health <= 1)
        {
            anim.SetTrigger("PhaseSix");
        }
        if (health <= 0)
        {
            anim.SetTrigger("Dead");
        }
    }

    private void FollowPlayer()
    {
        var look = Quaternion.LookRotation(player.transform.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, look, 1 * Time.deltaTime);
        //if outside viewDist move towards player
        if (Vector3.Distance(transform.position, player.position) > viewDist)
        {
            //where the player is
            navMeshAgent.SetDestination(player.transform.position);
            navMeshAgent.isStopped = false;
        }
        //if inside the attackDist
        if (Vector3.Distance(transform.position, player.position) < attackDist)
        {
            // Only stops the agent; unlike EnemyAi there is no attack trigger here.
            navMeshAgent.isStopped = true;
        }
    }
}
