using UnityEngine;

//Heals, can add a sound to it
public class HealthBoost : MonoBehaviour
{
    private PlayerHealth playerHealth;
    public AudioSource soundPlayer;

    public MeshRenderer self;
    public MeshCollider selfie;

    // Start is called before the first frame update
    void Start()
    {
        playerHealth = FindObjectOfType<PlayerHealth>();
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            // Sets health to 3 outright rather than adding to it.
            playerHealth.health = 3;
            soundPlayer.Play();
            // Hides and disables the pickup instead of destroying it, so its sound can keep
            // playing.
            self.enabled = false;
            selfie.enabled = false;
        }
    }
}
