/*
 * Tracks the player's health from enemy hits and shows it as three hearts, each swapped for its D
 * counterpart as health falls. OnTriggerEnter lowers health by 1 or by 0.5 depending on the
 * hitting collider's tag, and Update redraws the hearts from the current value every frame. Once
 * health reaches zero, Update shows the death screen and enables the animator. After
 * dealyBeforeLoading seconds of such frames, it restores health and hearts and loads sceneToLoad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerHealth : MonoBehaviour
{
    public float health = 3f;
    private float damage = 1f;
    private float timeElapsed;
    public float dealyBeforeLoading = 2f;
    public string sceneToLoad;


    public GameObject heart1;
    public GameObject heart2;
    public GameObject heart3;

    public GameObject heart1D;
    public GameObject heart2D;
    public GameObject heart3D;


    public float timer;
    public float timerMax;

    public Animator anim;

    public GameObject playerOb;
    public GameObject deathScreen;

    // Start is called before the first frame update
    void Start()
    {
        timer = timerMax;
        anim = anim.GetComponent<Animator>();
    }

    // Update is called once per frame
    void Update()
    {
        // Resets all hearts to full first; the later checks, which are not exclusive, then hide
        // them from the top down.
        if (health <= 3f)
        {
            heart3.SetActive(true);
            heart3D.SetActive(false);
            heart2.SetActive(true);
            heart2D.SetActive(false);
            heart1.SetActive(true);
            heart1D.SetActive(false);
        }

        // At a health of 1.5, only this check passes, so heart3 is swapped out while heart2 and
        // heart1 stay.
        if (health <= 2f)
        {
            heart3.SetActive(false);
            heart3D.SetActive(true);
        }
        if (health <= 1f)
        {
            heart2.SetActive(false);
            heart2D.SetActive(true);
        }
        if (health <= 0f)
        {
            heart1.SetActive(false);
            heart1D.SetActive(true);
            deathScreen.SetActive(true);
            anim.enabled = true;
            timer = timerMax;
            // Counts up only on frames where health is zero or less. With the default of 2, the
            // scene loads after more than 2 s of such frames.
            timeElapsed += Time.deltaTime;
            if (timeElapsed > dealyBeforeLoading)
            {
                health = 3f;
                timer = timerMax;
                heart3.SetActive(true);
                heart3D.SetActive(false);
                heart2.SetActive(true);
                heart2D.SetActive(false);
                heart1.SetActive(true);
                heart1D.SetActive(false);
                deathScreen.SetActive(false);
                SceneManager.LoadScene(sceneToLoad);
            }
        }
    }

    private void OnTriggerEnter(Collider col)
    {
        if (col.tag == "EnemySwing")
        {
            health -= damage;
        }

        if (col.tag == "EnemySwingDOUBLEFIX")
        {
            // Half damage, so hits from this tag need two hits to remove one heart.
            health -= 0.5f;
        }
    }

}
