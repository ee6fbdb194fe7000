using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Drops time to slownDown, then climbs back over slowDownLength and disables self.
/// </summary>
public class SlowMo : MonoBehaviour
{
    public float slownDown = 0.05f;
    public float slowDownLength = 5f;

    public GameObject self;

    public bool finished = false;
    // Update is called once per frame
    void Update()
    {
        if (finished == false)
        {
            StartCoroutine(SlowMoEffect());
        }


        if (finished)
        {
            // deltaTime is scaled, so the climb starts slowly; the clamp stops at exactly 1 so the
            // check below can match.
            Time.timeScale += (1f / slowDownLength) * Time.deltaTime;
            Time.timeScale = Mathf.Clamp(Time.timeScale, 0f, 1f);
            // The physics step climbs with it, back to 0.02 s at time scale 1.
            Time.fixedDeltaTime = Time.timeScale * 0.02f;
        }

        if (Time.timeScale == 1f)
        {
            finished = false;
            self.SetActive(false);
        }
    }

    public void SlowMoPls()
    {
        Time.timeScale = slownDown;
        // The physics step shrinks with time scale, so it stays 0.02 s of real time: 0.05 gives 0.001 s.
        Time.fixedDeltaTime = Time.timeScale * 0.02f;
    }

    // A reload while time is slowed starts the next run at normal speed.
    void OnDestroy()
    {
        Time.timeScale = 1f;
        Time.fixedDeltaTime = 0.02f;
    }

    IEnumerator SlowMoEffect()
    {
        Time.timeScale = 1f;
        SlowMoPls();
        yield return new WaitForSeconds(5f);
        finished = true;
        yield return new WaitForSeconds(1f);
    }

}
