/*
 * Deactivates the self object fifteen seconds after this component starts, through a coroutine
 * launched in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FireDamage : MonoBehaviour
{
    public GameObject self;

    private void Start()
    {
        StartCoroutine(DeactivateFire());
    }

    public IEnumerator DeactivateFire()
    {
        yield return new WaitForSeconds(15f);
        self.SetActive(false);
    }
}
