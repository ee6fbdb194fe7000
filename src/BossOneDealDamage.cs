/*
 * When a collider tagged Player enters this trigger, spawns the dealtDamage prefab at this
 * object's pose and plays the shared player damage sound.
 */
using UnityEngine;

public class BossOneDealDamage : MonoBehaviour
{
    public GameObject dealtDamage;
    public AudioSource soundPlayer;

    // Start is called before the first frame update
    void Start()
    {
        // Start throws unless a scene object tagged PlayerDamageSound carries an AudioSource.
        soundPlayer = GameObject.FindGameObjectWithTag("PlayerDamageSound").GetComponent<AudioSource>();
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            Instantiate(dealtDamage, transform.position, transform.rotation);
            soundPlayer.Play();
            Debug.Log("Playerhit");
        }
    }


}
