/*
 * Spawns the first enemy prefab at this spawner's position, lifted to height 0.5, once every
 * interval seconds while aktive is true. The coroutine loops forever from Start. GameController
 * only toggles aktive, so spawning pauses and resumes without the coroutine being restarted.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SpawnerController : MonoBehaviour
{
    public GameObject[] EnemyList;
    public int radius;
    public float interval;
    public bool aktive;

    // Use this for initialization
    void Start()
    {
        StartCoroutine(Spawn());
    }

    IEnumerator Spawn()
    {
        while(true)
        {
            if (aktive) 
            { 
                Vector3 RandompointonCircle = new Vector3(Random.Range(0, radius), 0f, Random.Range(0, radius));

                Vector3 instantiatingPos = gameObject.transform.position;
                instantiatingPos.y = 0.5f;
                Instantiate(EnemyList[0], instantiatingPos, Quaternion.identity);
            }
            // The wait runs even while inactive, so the flag is checked once per interval.
            yield return new WaitForSeconds(interval);
        }
    }
}
