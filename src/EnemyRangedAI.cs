using UnityEngine;
using UnityEngine.AI;

//Script for enemy movement 
public class EnemyRangedAI : MonoBehaviour
{
    public float speed;
    private int multiplier = 1;

    private Transform player;

    public float range; //using these floats to make sort of a triangle
    public float viewDist; //represents the distance the enemies chases the player from
    public float attackDist; //represents the distance the enemy will stop and use their ranged attack

    private NavMeshAgent navMeshAgent;

    void Start()
    {
        navMeshAgent = GetComponent<NavMeshAgent>();
        player = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        FollowPlayer();
    }

    void FollowPlayer()
    {
        //sets enemies rotation to always looks at the players position
        Quaternion rotation = Quaternion.LookRotation(player.gameObject.transform.position - gameObject.transform.position);
        // A factor of 1 times deltaTime turns the enemy toward the player gradually rather than
        // snapping.
        gameObject.transform.rotation = Quaternion.Slerp(gameObject.transform.rotation, rotation, 1 * Time.deltaTime);

        // Beyond viewDist the agent chases, inside attackDist it halts, inside range it retreats.
        // Later checks override earlier ones within one frame.
        if (Vector3.Distance(transform.position, player.position) > viewDist)
        {
            navMeshAgent.SetDestination(player.gameObject.transform.position);
            navMeshAgent.isStopped = false;
        }

        if (Vector3.Distance(transform.position, player.position) < attackDist)
        {
            navMeshAgent.isStopped = true;
        }

        if (Vector3.Distance(transform.position, player.position) < range)
        {
            // Moves away along the player-to-enemy offset. With the enemy at (0,0,0), the player
            // at (2,0,0) and multiplier 1, the destination is (-2,0,0).
            Vector3 destination = transform.position + (transform.position - player.position) * multiplier;

            if (Vector3.Distance(transform.position, player.position) < range)
            {
                navMeshAgent.SetDestination(destination);
            }

            // Resumes movement even if attackDist stopped the agent above.
            navMeshAgent.isStopped = false;
        }
    }
}
