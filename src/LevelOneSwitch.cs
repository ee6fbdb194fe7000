/*
 * Three seconds after starting, moves the player to the arena spawn point, turns the backup object
 * on, and turns the arena and this switch object off.
 */
using UnityEngine;
using System.Collections;

public class LevelOneSwitch : MonoBehaviour
{
    public GameObject actualPlayerOb;
    public GameObject self;
    public GameObject ArenaOne;
    public GameObject backUp;
    public Transform arenaOneSpawn;

    void Start()
    {
        StartCoroutine(SwitchOne());
    }

    public IEnumerator SwitchOne()
    {
        yield return new WaitForSeconds(3);
        actualPlayerOb.transform.position = new Vector3(arenaOneSpawn.position.x, arenaOneSpawn.position.y, arenaOneSpawn.position.z);
        backUp.SetActive(true);
        ArenaOne.SetActive(false);
        // Deactivating self comes last because disabling this object also stops its running
        // coroutines.
        self.SetActive(false);
    }
}
