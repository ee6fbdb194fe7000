using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

/// <summary>
/// Counts curTime down from startingTime, shows whole seconds, and refills it after a pause: two
/// seconds after reaching zero, one after Q or enabling.
/// </summary>
public class CountdownWeapons : MonoBehaviour
{
    private float startingTime = 30;
    public TextMeshPro scoreCounter;
    private float curTime;
    WaitForSeconds resetDur = new WaitForSeconds(2);
    WaitForSeconds resetDurEarly = new WaitForSeconds(1);
    public GameObject self;
    public bool resetNeeded;


    // Start is called before the first frame update
    void Start()
    {
        curTime = startingTime;
        scoreCounter = GetComponent<TextMeshPro>();
    }

    // Update is called once per frame
    void Update()
    {

        curTime -= 1 * Time.deltaTime;
        // Format "0" rounds, so 29.6 shows "30" and 0.4 shows "0".
        scoreCounter.text = curTime.ToString("0");

        if(curTime <= 0) 
        {
            // Held at 0 so the display stops at zero during the wait; one refill is started for it.
            curTime = 0;
            if (!resetNeeded)
            {
                resetNeeded = true;
                StartCoroutine(Reset());
            }

        }
        if(Input.GetKey(KeyCode.Q))
        {
            if (!resetNeeded)
            {
                resetNeeded = true;
                StartCoroutine(ResetEarly());
            }
            // Refills at once; the pending refill refills again when it lands.
            curTime = startingTime;
        }

    }
    void OnEnable() {
        StartCoroutine(ResetEarly());
    }
    IEnumerator Reset()
    {
        yield return resetDur;
        curTime = startingTime;
        resetNeeded = false;
    }
    IEnumerator ResetEarly()
    {
        yield return resetDurEarly;
        curTime = startingTime;
        resetNeeded = false;
    }
}
