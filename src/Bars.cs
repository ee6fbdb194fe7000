/*
 * Builds two black letterbox bars as children of this UI object, one anchored across the top edge
 * and one across the bottom, and animates their height together. Show and Hide only store a target
 * height and a per-second rate and set isActive. Update then moves both bars toward the target
 * each frame and clears isActive when it gets there. Awake must build the bars before Show or Hide
 * reads topBar, and Start runs the single scripted show-then-hide sequence.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Bars : MonoBehaviour
{

    private RectTransform topBar;
    private RectTransform bottomBar;

    private float targetSize;
    private float changeSizeAmount;
    private bool isActive;

    private void Awake()
    {
        var top = new GameObject("topBar", typeof(Image));
        top.transform.SetParent(transform, false);
        top.GetComponent<Image>().color = Color.black;
        topBar = top.GetComponent<RectTransform>();
        topBar.anchorMin = new Vector2(0f, 1f);
        topBar.anchorMax = new Vector2(1f, 1f);
        topBar.sizeDelta = new Vector2(0f, 0f);

        var bottom = new GameObject("bottomBar", typeof(Image));
        bottom.transform.SetParent(transform, false);
        bottom.GetComponent<Image>().color = Color.black;
        bottomBar = bottom.GetComponent<RectTransform>();
        bottomBar.anchorMin = new Vector2(0f, 0f);
        bottomBar.anchorMax = new Vector2(1f, 0f);
        bottomBar.sizeDelta = new Vector2(0f, 0f);


    }

    private void Start()
    {

        StartCoroutine(Countdown());
    }

    /// <summary>
    /// Cached and reused by Countdown to hold the bars at full height for 82 seconds between
    /// showing and hiding them.
    /// </summary>
    WaitForSeconds shotDuration = new WaitForSeconds(82f);

    private void Update()
    {
        if (isActive)
        {
            var sizeDelta = topBar.sizeDelta;
            sizeDelta.y += changeSizeAmount * Time.deltaTime;
            // The sign of the rate decides which way overshoot is checked, so the height is
            // clamped exactly to the target in either direction.
            if (changeSizeAmount > 0)
            {
                if (sizeDelta.y >= targetSize)
                {
                    sizeDelta.y = targetSize;
                    isActive = false;
                }
            }
            else
            {
                if (sizeDelta.y <= targetSize)
                {
                    sizeDelta.y = targetSize;
                    isActive = false;
                }
            }

            topBar.sizeDelta = sizeDelta;
            bottomBar.sizeDelta = sizeDelta;
        }
    }

    public void Show(float targetSize, float time)
    {
        this.targetSize = targetSize;
        // Rate per second from the current height, so the move lasts time seconds: 0 to 200 over 1
        // second gives 200, and Hide(1) from 200 gives -200.
        changeSizeAmount = (targetSize - topBar.sizeDelta.y) / time;
        isActive = true;
    }

    public void Hide(float time)
    {
        targetSize = 0f;
        changeSizeAmount = (targetSize - topBar.sizeDelta.y) / time;
        isActive = true;
    }

    IEnumerator Countdown()
    {
        Show(200f, 1f);
        yield return shotDuration;
        Hide(1f);
    }
}
