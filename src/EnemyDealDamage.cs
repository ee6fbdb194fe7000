/*
 * Player contacts spawn a damage effect with the damage sound; shield contacts spawn a shield
 * effect, play the shield sound and fire the Blocked animator trigger.
 */
using UnityEngine;

//Deals damage if hit and not blocking, plays the blocked animation if blocked
public class EnemyDealDamage : MonoBehaviour
{
    public GameObject dealtDamage;
    public GameObject dealtDamageShield;

    public Animator anim;
    public AudioSource soundPlayer;
    public AudioSource soundShield;

    // Start is called before the first frame update
    void Start()
    {
        // anim must already be assigned in the inspector, since this call goes through it and only
        // fetches the Animator on that same object.
        anim = anim.GetComponent<Animator>();
        // Both sources are found by tag, so objects tagged PlayerDamageSound and
        // PlayerDamageShieldSound must exist when this enemy starts.
        soundPlayer = GameObject.FindGameObjectWithTag("PlayerDamageSound").GetComponent<AudioSource>();
        soundShield = GameObject.FindGameObjectWithTag("PlayerDamageShieldSound").GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            Instantiate(dealtDamage, transform.position, transform.rotation);
            soundPlayer.Play();
            Debug.Log("Playerhit");
        }

        // A collider has one tag, so at most one branch runs per contact.
        if (col.tag == "PlayerShield")
        {
            Instantiate(dealtDamageShield, transform.position, transform.rotation);
            soundShield.Play();
            Debug.Log("Shieldhit");
            anim.SetTrigger("Blocked");
        }
    }
}
