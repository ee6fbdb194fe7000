/*
 * Keeps the kill score, the saved best score, the two boss waves and the timed weapon pickups.
 * Each kill raised through EnemyBodyParts.enemyKilledCount calls RunCo, whose Pulse coroutine adds
 * a point to score; Update then derives scoreValue from it, refreshes the texts and stores any new
 * best in PlayerPrefs. Reaching 30 and then 60 points starts one boss coroutine each, a single
 * time. Touching an axe, bomb or gun sets a flag, and while it is set the matching key swaps sword
 * and shield for that weapon. That weapon's coroutine sets endMySuffering 32 seconds later, so the
 * next Update restores sword and shield.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class KillCounter : MonoBehaviour
{
    /// <summary>
    /// The TextMeshPro on this same object, fetched in Awake; Update writes to it and Pulse scales
    /// it.
    /// </summary>
    private TextMeshPro scoreCounter;
    public TextMeshPro scoreCounterCur;
    public TextMeshPro scoreCounterBest;

    /// <summary>
    /// Overwritten from score at every Update, so score is the real total, and a point added only
    /// here would be lost the next frame.
    /// </summary>
    public int scoreValue;
    public float score;

    private bool firstPlay;

    public GameObject backUpSwitch;
    public GameObject acend;
    public GameObject bossOne;
    public GameObject bossOneHealthSpawners;
    public GameObject bossOneArenaSpawn;
    public bool levelOneSwitch;

    public GameObject backUpSwitch1B;
    public GameObject acend1B;
    public GameObject spawnersAreAGo;
    public bool levelOneSwitch1B;

    //bossTwoIDK

    public GameObject backUpSwitchTwoBoss;
    public GameObject acend2Boss;
    public GameObject bossTwo;
    public GameObject bossTwoHealthSpawners;
    public GameObject bossTwoArenaSpawn;
    public bool levelTwoBossSwitch;
   
    //Weapon UI
    public GameObject axeActive;
    public GameObject bombActive;
    public GameObject gunActive;

    public GameObject naxeActive;
    public GameObject nbombActive;
    public GameObject ngunActive;

    public GameObject axeItem;
    public GameObject bombItem;
    public GameObject gunItem;

    public GameObject sword;
    public GameObject shield;

    //Weapon Animators
    public UnityEngine.Animator animAxe;
    public UnityEngine.Animator animBomb;
    public UnityEngine.Animator animGun;
    public UnityEngine.Animator animGun2; //Goddamn 2 guns, seriously

    public bool axe = false;
    public bool bomb = false;
    public bool gun = false;

    public bool endMySuffering = false;

    //Power Up
    public GameObject slowMo;
    [SerializeField] private KeyCode axeKey;
    [SerializeField] private KeyCode bombKey;
    [SerializeField] private KeyCode gunKey;
    [SerializeField] private KeyCode swordShieldKey;

    void Awake()
    {
        // Static event subscription, paired with the removal in OnDestroy.
        EnemyBodyParts.enemyKilledCount += RunCo;

        scoreCounter = GetComponent<TextMeshPro>();
        if (!Application.isEditor)
        {
            // GetInt returns 0 for a missing key, so both a first run and a stored best of zero
            // take this branch, which wipes every saved preference. The editor skips the whole
            // check.
            if (PlayerPrefs.GetInt("Score") == 0)
            {
            firstPlay = true;
                PlayerPrefs.DeleteAll();
            PlayerPrefs.SetInt("Score", 0);
            PlayerPrefs.Save();
            }
            else
            {
                firstPlay = false;
            }
        }
    }

    void Start()
    {
        scoreValue = 0;
        score = 0;
        scoreCounterBest.text = PlayerPrefs.GetInt("Score").ToString();
        acend.SetActive(false);
        bossOne.SetActive(false);
        slowMo.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        // Written before scoreValue is refreshed from score below, so this text shows the previous
        // frame's value.
        scoreCounter.text = scoreValue.ToString();

        scoreValue = (int)score;
        scoreCounterCur.text = scoreValue.ToString();

        // The test uses <= rather than <, so a tie also writes. With a stored best of 12 and a run
        // at 12, Score is set and the best text redrawn on every frame.
        if (PlayerPrefs.GetInt("Score") <= scoreValue)
        {
            PlayerPrefs.SetInt("Score", scoreValue);
            scoreCounterBest.text = PlayerPrefs.GetInt("Score").ToString();
        }

        // From 30 on, as two kills in one frame can pass over it; levelOneSwitch stays set, so the
        // boss coroutine starts once and not every frame. It also adds a point: 30 becomes 31.
        if (scoreValue >= 30 && !levelOneSwitch)
        {
            levelOneSwitch = true;
            if (levelOneSwitch == true)
            {
                StartCoroutine(SwitchOne());
                scoreValue = scoreValue + 1;
                score = score + 1;
            }
        }

        // Same one-shot start and bump as at 30: 60 becomes 61.
        if (scoreValue >= 60 && !levelTwoBossSwitch)
        {
            levelTwoBossSwitch = true;
            if (levelTwoBossSwitch == true)
            {
                StartCoroutine(SwitchTwoBoss());
                scoreValue = scoreValue + 1;
                score = score + 1;
            }
        }

        // Holding this key brings back sword and shield at any time, even while a weapon timer is
        // still running; that timer still sets endMySuffering later.
        if (Input.GetKey(swordShieldKey))
        {
            StandardLoad();
            endMySuffering = false;
        }

        // Set by a weapon coroutine 32 seconds after the weapon was taken out.
        if (endMySuffering)
        {
            StandardLoad();
            endMySuffering = false;
        }

        // Set by OnTriggerEnter. AxeMan then runs every frame, keeping the ready icon lit, until
        // the axe key is pressed.
        if (axe)
        {
            AxeMan();

            if (endMySuffering)
            {
                StandardLoad();
                endMySuffering = false;
            }
        }


        if (bomb)
        {
            BomberMan();

            if (endMySuffering)
            {
                StandardLoad();
                endMySuffering = false;
            }
        }

        if (gun)
        {
            GunMan();

            if (endMySuffering)
            {
                StandardLoad();
                endMySuffering = false;
            }
        }
    }

    void StandardLoad()
    {
        sword.SetActive(true);
        shield.SetActive(true);
        axeItem.SetActive(false);
        bombItem.SetActive(false);
        gunItem.SetActive(false);
    }

    /// <summary>
    /// Shows the ready icon until the key is held. Pressing it swaps sword and shield for the axe,
    /// flips to the other icon and clears axe, so one pickup gives one use and one timer.
    /// </summary>
    void AxeMan()
    {
        axeActive.SetActive(true);
        naxeActive.SetActive(false);

        if (Input.GetKey(axeKey))
        {
            sword.SetActive(false);
            shield.SetActive(false);
            axeItem.SetActive(true);
            bombItem.SetActive(false);
            gunItem.SetActive(false);

            axeActive.SetActive(false);
            naxeActive.SetActive(true);

            axe = false;
            StartCoroutine(FuckMeAxe());
        }
    }

    void GunMan()
    {
        gunActive.SetActive(true);
        ngunActive.SetActive(false);

        if (Input.GetKey(gunKey))
        {
            sword.SetActive(false);
            shield.SetActive(false);
            gunItem.SetActive(true);
            bombItem.SetActive(false);
            axeItem.SetActive(false);

            gunActive.SetActive(false);
            ngunActive.SetActive(true);
            gun = false;
            StartCoroutine(FuckMeGun());
        }
    }

        void BomberMan()
    {
        bombActive.SetActive(true);
        nbombActive.SetActive(false);

        if (Input.GetKey(bombKey))
        {
            sword.SetActive(false);
            shield.SetActive(false);
            bombItem.SetActive(true);
            axeItem.SetActive(false);
            gunItem.SetActive(false);

            bombActive.SetActive(false);
            nbombActive.SetActive(true);

            bomb = false;
            StartCoroutine(FuckMeBomb());
        }
    }

    #region Powerups

    /// <summary>
    /// After 30 s of use, sets the PutAway bool and waits 2 s before flagging Update to restore
    /// sword and shield, so the put-away animation runs before the swap.
    /// </summary>
    public IEnumerator FuckMeAxe()
    {
        yield return new WaitForSeconds(30f);
        animAxe.SetBool("PutAway", true);
        yield return new WaitForSeconds(2f);
        endMySuffering = true;
    }

    public IEnumerator FuckMeBomb()
    {
        yield return new WaitForSeconds(30f);
        animBomb.SetBool("PutAway", true);
        yield return new WaitForSeconds(2f);
        endMySuffering = true;
    }

    public IEnumerator FuckMeGun()
    {
        // The gun drives two animators with triggers instead of a bool, so both get Idle at the
        // start and PutAway after 30 s.
        animGun.SetTrigger("Idle");
        animGun2.SetTrigger("Idle");
        yield return new WaitForSeconds(30f);
        animGun.SetTrigger("PutAway");
        animGun2.SetTrigger("PutAway");
        yield return new WaitForSeconds(2f);
        endMySuffering = true;
    }

    #endregion

    #region BossLogic
    /// <summary>
    /// Shows acend, the first boss and its arena spawn at once; after 5 s, enables backUpSwitch and
    /// hides acend again.
    /// </summary>
    public IEnumerator SwitchOne()
    {
        acend.SetActive(true);
        bossOne.SetActive(true);
        bossOneArenaSpawn.SetActive(true);
        yield return new WaitForSeconds(5f);
        backUpSwitch.SetActive(true);
        acend.SetActive(false);
    }

    //Boss 1B
    public IEnumerator SwitchTwo()
    {
        acend1B.SetActive(true);
        spawnersAreAGo.SetActive(true);
        yield return new WaitForSeconds(5f);
        backUpSwitch1B.SetActive(true);
        acend1B.SetActive(false);
    }
    //BossTwo
    public IEnumerator SwitchTwoBoss()
    {
        acend2Boss.SetActive(true);
        bossTwo.SetActive(true);
        bossTwoArenaSpawn.SetActive(true);
        yield return new WaitForSeconds(5f);
        backUpSwitchTwoBoss.SetActive(true);
        acend2Boss.SetActive(false);
    }
    #endregion

    #region ScorePowerUpAnims
    IEnumerator SlowMoActivate()
    {
        // Random.value lies between 0 and 1, so about one kill in five turns the slow-motion
        // object on. A roll of 0.13 activates it, and 0.5 leaves it as it was.
        if (Random.value < 0.2f)
        {
            slowMo.SetActive(true);
        }
     
        yield return null;
    }

    //Score Animation
    IEnumerator Pulse()
    {
        // Shrinks the score text from 1.0 toward 0.6, by 0.05 at each end of frame. The point is
        // added only after that shrink, so the score rises a few frames after the kill.
        float i = 1.0f;
        while (i >= 0.6f)
        {
            scoreCounter.rectTransform.localScale = new Vector3(i, i, i); 
            yield return new WaitForEndOfFrame();
            i -= 0.05f;
        }
        scoreCounter.rectTransform.localScale = new Vector3(0.6f, 0.6f, 0.6f);
        scoreValue += 1;
        score += 1;

        // Then jumps to 1.2 and steps back toward 1.0 in the same way, and finally sets the scale
        // to 0.5.
        i = 1.2f;
        while (i >= 1f)
        {
            scoreCounter.rectTransform.localScale = new Vector3(i, i, i);
            yield return new WaitForEndOfFrame();
            i -= 0.05f;
        }
        scoreCounter.rectTransform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
    }
    #endregion
    /// <summary>
    /// Called once per kill. Overlapping kills run several Pulse coroutines at once, each adding
    /// its own point.
    /// </summary>
    public void RunCo()
    {
        StartCoroutine(Pulse());
        StartCoroutine(SlowMoActivate());
    }

    void OnDestroy()
    {
        // The event is static, so without this a destroyed counter, for example after a scene
        // reload, would still be called on every kill.
        EnemyBodyParts.enemyKilledCount -= RunCo;
    }

    private void OnTriggerEnter(Collider col)
    {
        // A collider carries a single tag, so one entry sets at most one flag. Flags from earlier
        // pickups stay set until their key is used.
        if (col.gameObject.CompareTag("Axe"))
        {
            axe = true;
        }

        if (col.tag == "Bomb")
        {
            bomb = true;
        }

        if (col.tag == "Gun")
        {
            gun = true;
        }
    }
}
