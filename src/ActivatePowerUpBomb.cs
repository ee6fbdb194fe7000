/*
 * A collider tagged "Player" entering this trigger sets the bomb flag on the scene's KillCounter,
 * plays the sound and hides the pickup.
 */
using UnityEngine;


public class ActivatePowerUpBomb : MonoBehaviour
{

    private KillCounter killCounter;
    public AudioSource soundPlayer;
    public MeshRenderer self;
    public MeshRenderer self1;
    public MeshRenderer self2;
    public BoxCollider selfie;

    // Start is called before the first frame update
    void Start()
    {
        killCounter = FindObjectOfType<KillCounter>();
    }
    void OnTriggerEnter(Collider col)
    {
        if (col.tag == "Player")
        {
            killCounter.bomb = true;
            soundPlayer.Play();
            self.enabled = false;
            self1.enabled = false;
            self2.enabled = false;
            // Turning off the box collider stops further trigger events, so the pickup only works
            // once.
            selfie.enabled = false;
        }
    }
}
