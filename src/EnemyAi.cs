/*
 * Makes an enemy face the player and chase it over the NavMesh. Each frame it turns gradually
 * toward the player, sends the agent to the player only while farther than viewDist, and stops the
 * agent and fires the Swing trigger while closer than attackDist.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyAi : MonoBehaviour
{
    public float speed;
    Transform player;
    public Animator anim;
    public float viewDist;
    public float attackDist;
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
    }
    private void FollowPlayer()
    {
        var look = Quaternion.LookRotation(player.transform.position - transform.position);
        // t is deltaTime, so the turn closes roughly that fraction of the remaining angle each
        // frame rather than snapping.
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
            // Between attackDist and viewDist neither branch runs, so the agent keeps its last
            // state and heads to where the player stood when last farther than viewDist; with
            // viewDist 5 and attackDist 2, at 3 metres it keeps walking.
            navMeshAgent.isStopped = true;
            //attack player
            anim.SetTrigger("Swing");
        }

    }
}
