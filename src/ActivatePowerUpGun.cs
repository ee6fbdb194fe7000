/*
 * When an object tagged Player enters this trigger, sets the gun flag on the scene's KillCounter,
 * plays a sound, hides two renderers, disables a box collider and destroys a linked object.
 */
using UnityEngine;

public class ActivatePowerUpGun : MonoBehaviour
{
    private KillCounter killCounter;
    public AudioSource soundPlayer;

    public MeshRenderer self;
    public MeshRenderer self1;
    public GameObject thingToDest;
    public BoxCollider selfie;

    private void Start()
    {
        killCounter = FindObjectOfType<KillCounter>();
    }
    private void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player")
        {
            killCounter.gun = true;
            soundPlayer.Play();
            self.enabled = false;
            self1.enabled = false;
            selfie.enabled = false;
            Destroy(thingToDest);
        }
    }
}
