/*
 * Moves an enemy on the NavMesh relative to the player, applying the same distance rules each
 * frame. It turns toward the player, chases beyond viewDist, stops and triggers Swing inside
 * attackDist, and heads for a point directly away from the player inside range. FollowPlayer reads
 * the player Transform found in Start on every frame.
 */
using UnityEngine;

public class EnemyRangedNEWAI : MonoBehaviour
{
    public float speed;

    Transform player;
    public float range;

    public Animator anim;

    public float viewDist;
    public float attackDist;

    UnityEngine.AI.NavMeshAgent navMeshAgent;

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
    }

    void FollowPlayer()
    {
        Quaternion rotation = Quaternion.LookRotation(player.transform.position - transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, rotation, 1 * Time.deltaTime);

        // When the distance lies between the thresholds no branch runs, so the agent keeps its
        // last destination and stopped state.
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

        if (Vector3.Distance(transform.position, player.position) < range)
        {
            Vector3 newPosition = transform.position + (transform.position - player.position) * multiplier;     // based off the enemy position, will take them in the dirrection the player is not in.

            if (Vector3.Distance(transform.position, player.position) < range)
            {
                // Destination example: an enemy at (2,0,0) and a player at (0,0,0) send it to
                // (4,0,0).
                navMeshAgent.SetDestination(newPosition);
            }
            navMeshAgent.isStopped = false;

            anim.SetTrigger("Idle");

            anim.ResetTrigger("Swing");
            
        }
       
    }

}
