/*
 * When a collider tagged PlayerSword enters, spawns the body part and sword effect, raises the
 * static kill event, then destroys this object, its weapon and its dead-body object.
 */
using System;
using UnityEngine;

public class EnemyBodyParts : MonoBehaviour
{
    public GameObject bodyPart;
    public GameObject weaponPart;
    public GameObject bodyDead;
    public GameObject swordEffect;
    public Transform spawnPoint;

    void OnTriggerEnter(Collider col)
    {

        if (col.tag == "PlayerSword")
        {
            Instantiate(bodyPart, spawnPoint.position, transform.rotation);
            Instantiate(swordEffect, transform.position, Quaternion.identity);

            // The event's empty default handler keeps this call from throwing when nothing has
            // subscribed.
            enemyKilledCount();
            Destroy(gameObject);
            Destroy(weaponPart);
            Destroy(bodyDead);
        }
    }

    //event raised whenever an enemy is killed
    public static event System.Action enemyKilledCount = delegate {};

}
