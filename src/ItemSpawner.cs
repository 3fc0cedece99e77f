/*
 * Drops random item prefabs from the spawner's height into one of three lanes, x = 0, 2.5 or -2.5,
 * every 0.8 s, and never stops on its own. The A key drops one extra item into the middle lane.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ItemSpawner : MonoBehaviour
{
    public GameObject[] items;
    // Use this for initialization
    void Start()
    {
        StartCoroutine(CollectableSpawnerE());
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.A))
        {
            SpawnPosition1();
        }
    }

    IEnumerator CollectableSpawnerE()
    {
        // Waits the same NURSE_ANIM_TIME that MiniGame1Manager waits before its countdown, so
        // items begin falling when the timer starts.
        yield return new WaitForSeconds(MyConstants.NURSE_ANIM_TIME);

        while (true)
        {
            // The integer overload excludes the upper bound, so ran is 0, 1 or 2, one value per
            // lane.
            int ran = Random.Range(0, 3);
            if (ran == 0)
            {
                SpawnPosition1();
            }
            else if (ran == 1)
            {
                SpawnPosition2();
            }
            else if (ran == 2)
            {
                SpawnPosition3();
            }
            yield return new WaitForSeconds(0.8f);
        }
    }

    private void SpawnPosition1()
    {
        // items must contain at least one prefab; with an empty array the index fails.
        Instantiate(items[Random.Range(0, items.Length)].gameObject, new Vector3(0, transform.position.y, transform.position.z), Quaternion.identity);
    }
    private void SpawnPosition2()
    {
        Instantiate(items[Random.Range(0, items.Length)].gameObject, new Vector3(2.5f, transform.position.y, transform.position.z), Quaternion.identity);
    }
    private void SpawnPosition3()
    {
        Instantiate(items[Random.Range(0, items.Length)].gameObject, new Vector3(-2.5f, transform.position.y, transform.position.z), Quaternion.identity);
    }
}
