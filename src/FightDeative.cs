using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FightDeative : MonoBehaviour
{
    public GameObject self;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(SwitchOne());
    }

    /// <summary>
    /// Deactivates the assigned object five seconds after this component starts.
    /// </summary>
    public IEnumerator SwitchOne() 
    {
        yield return new WaitForSeconds(5);
        self.SetActive(false);
    }
}
