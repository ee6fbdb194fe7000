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
        // The physics step shrinks with time scale: 0.05 gives 0.01 s.
        Time.fixedDeltaTime = Time.timeScale * 0.2f;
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
