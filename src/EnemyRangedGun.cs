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

    public GameObject gunShootah;
    public GameObject shootahPart; //shoot particle

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
    }

    void Update()
    {
        Quaternion rotation1 = Quaternion.LookRotation(target.position - transform.position);
        Vector3 rotation = Quaternion.Lerp(partToRotate.rotation, rotation1, Time.deltaTime * rotationSpeed).eulerAngles;
        // Only the yaw is kept, so the part turns flat and never tilts toward a higher or lower
        // player.
        partToRotate.rotation = Quaternion.Euler(0f, rotation.y, 0f);

        if (Vector3.Distance(transform.position, target.position) < attackDist)
        {
            // The countdown runs only while the player is in range, and leaving range pauses it
            // without a reset.
            shootTime -= Time.deltaTime;

             if (shootTime < 0)
             {
                FireBullet();
                // Restarts at 4 whatever the inspector value, so only the first shot uses a custom
                // shootTime.
                shootTime = 4f;
             }
        }
    }

    void FireBullet()
    {
        Instantiate(gunShootah, shootFrom.transform.position, transform.rotation);
        Instantiate(shootahPart, shootFrom.transform.position, transform.rotation);

    }

}
