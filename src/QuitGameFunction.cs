/*
 * Runs a five-second quit countdown shown on a TextMeshPro label: reaching zero quits the
 * application, and any key press cancels it by resetting the time and hiding this object.
 */
using UnityEngine;
using TMPro;

public class QuitGameFunction : MonoBehaviour
{
    public TextMeshPro scoreCounter;
    float startingTime = 5;
    float curTime;
    public GameObject quitGameText;
    public GameObject self;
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
        // The "0" format rounds, so 4.6 seconds shows as 5.
        scoreCounter.text = curTime.ToString("0");
        if (curTime <= 0)
        {
            curTime = 0;
            Application.Quit();
            print("has left");
        }
        if (Input.anyKeyDown)
        {
            // Resetting here matters because Start does not run again when this object is
            // reactivated.
            curTime = startingTime;
            self.SetActive(false);
        }
    }
}
