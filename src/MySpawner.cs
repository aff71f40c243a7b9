/*
 * Keeps one random prefab instance at this point. When it is gone, the spawner waits spawnDelay
 * seconds and spawns another. While it exists, it is active only within minDistanceToPlayer of the
 * player. Any MeshRenderer on the spawner is hidden.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MySpawner : MonoBehaviour
{
    public GameObject[] prefabs;
    GameObject spawnedObject;
    bool waitForSpawn;
    public float spawnDelay;
    Transform player;
    public float minDistanceToPlayer;
    // Start is called before the first frame update
    void Start()
    {
        MeshRenderer mr = GetComponent<MeshRenderer>();
        if(mr != null)
        {
            mr.enabled = false;
        }
        player = GameObject.FindGameObjectWithTag("Player").transform;
    }

    // Update is called once per frame
    void Update()
    {
        if (spawnedObject)
        {
            float dist = Vector3.Distance(spawnedObject.transform.position, player.position);
            if (dist > minDistanceToPlayer)
            {
                if (spawnedObject.activeSelf)
                {
                    spawnedObject.SetActive(false);
                }
            }
            else
            {
                if (!spawnedObject.activeSelf)
                {
                    spawnedObject.SetActive(true);
                }
            }
        } else
        {
            if (!waitForSpawn)
            {
                // The coroutine sets waitForSpawn in its first step, inside StartCoroutine, so
                // later frames start no second one.
                StartCoroutine(SpawnNext(spawnDelay));
            }
        }
    }

    IEnumerator SpawnNext(float delay)
    {
        waitForSpawn = true;
        yield return new WaitForSeconds(delay);
        // The int overload excludes the upper bound, so the index runs from 0 to prefabs.Length -
        // 1.
        spawnedObject = Instantiate(prefabs[UnityEngine.Random.RandomRange(0, prefabs.Length)], transform.position, Quaternion.identity);
        waitForSpawn = false;
    }

    

}
