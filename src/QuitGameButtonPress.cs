using UnityEngine;

public class QuitGameButtonPress : MonoBehaviour
{
    public GameObject textStuff;
    bool denied;
    bool hasPressed;
    // Start is called before the first frame update
    void Start()
    {
        textStuff.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Escape only shows the text; nothing here hides it again.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            textStuff.SetActive(true);
        }
    }
}
