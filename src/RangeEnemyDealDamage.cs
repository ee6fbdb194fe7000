/*
 * Moves a projectile forward each physics step, turning it toward the player until it comes within
 * focusDistance, after which it keeps its heading; touching the player or the shield plays the
 * matching sound, spawns the matching effect and destroys it.
 */
using UnityEngine;

public class RangeEnemyDealDamage : MonoBehaviour
{
    public float speed = 1f;
    public float rotationSpeed = 1000f;
    public float focusDistance = 5f;
    private bool isLookingAtObject = true;
    private Transform target;
    public GameObject dealtDamage;
    public GameObject dealtDamageShield;
    public GameObject self;
    public AudioSource soundPlayer;
    public AudioSource soundShield;

    void Start()
    {
        // Needs objects tagged Player, PlayerDamageSound and PlayerDamageShieldSound in the scene
        // at start; any inspector values in the two sound fields are overwritten.
        target = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
        soundPlayer = GameObject.FindGameObjectWithTag("PlayerDamageSound").GetComponent<AudioSource>();
        soundShield = GameObject.FindGameObjectWithTag("PlayerDamageShieldSound").GetComponent<AudioSource>();
    }
    // Update is called once per frame
    void FixedUpdate()
    {
        Vector3 targetDir = target.position - transform.position;
        // Inside FixedUpdate, Time.deltaTime returns the fixed step, so turning is limited to
        // rotationSpeed radians per second.
        Vector3 newDir = Vector3.RotateTowards(transform.forward, targetDir, rotationSpeed * Time.deltaTime, 0.0f);

        // makes bullet move towards player
        transform.Translate(Vector3.forward * Time.deltaTime * speed, Space.Self);

        // Once closer than focusDistance the flag never returns to true, so the projectile stops
        // homing for good and flies straight.
        if (Vector3.Distance(transform.position, target.position) < focusDistance)
        {
            isLookingAtObject = false;
        }
        if (isLookingAtObject)
        {
            // The rotation is applied after this step's move, so the new heading only affects the
            // next step.
            transform.rotation = Quaternion.LookRotation(newDir);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            soundPlayer.Play();
            Instantiate(dealtDamage, transform.position, transform.rotation);
            Debug.Log("Playerhit");
            Destroy(self);
        }
        // Checked separately from the Player tag, each case with its own sound and effect.
        if (col.tag == "PlayerShield")
        {
            soundShield.Play();
            Instantiate(dealtDamageShield, transform.position, transform.rotation);
            Debug.Log("Shieldhit");
            Destroy(self);
        }
    }
}
