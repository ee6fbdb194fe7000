/*
 * Turns partToRotate toward the Player-tagged object and, while the player is within attackDist,
 * counts a timer down, firing a projectile and a particle from shootFrom whenever it drops below
 * zero.
 */
using UnityEngine;

//script to attatch to the gun
public class EnemyRangedGun : MonoBehaviour
{
    private Transform target;

    public Transform shootFrom;
    public Transform partToRotate;

    public float attackDist;
    public float rotationSpeed;
    public float shootTime = 4f;
    float shootInterval;

    public GameObject gunShootah;
    public GameObject shootahPart; //shoot particle

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        shootInterval = shootTime;
    }

    void Update()
    {
        Quaternion lookRotation = Quaternion.LookRotation(target.position - transform.position);
        // The lerp closes a fraction deltaTime * rotationSpeed of the gap each frame, e.g. 0.1 at
        // 60 fps with speed 6.
        Vector3 rotation = Quaternion.Lerp(partToRotate.rotation, lookRotation, Time.deltaTime * rotationSpeed).eulerAngles;
        // Only yaw is kept, so the part never tilts.
        partToRotate.rotation = Quaternion.Euler(0f, rotation.y, 0f);

        // Outside this range the timer simply pauses.
        if (Vector3.Distance(transform.position, target.position) < attackDist)
        {
            shootTime -= Time.deltaTime;

             if (shootTime < 0)
             {
                FireBullet();
                // Restarts at the inspector's shootTime for every shot.
                shootTime = shootInterval;
             }
        }
    }

    void FireBullet()
    {
        Instantiate(gunShootah, shootFrom.transform.position, transform.rotation);
        Instantiate(shootahPart, shootFrom.transform.position, transform.rotation);

    }

}
