/*
 * Spawns objects at the top of the screen, taking x positions from the children of the scene
 * object "movePoints", once every frequency seconds. A separate loop drops no-food objects in the
 * player's column. Both loops stop once the static lose is true, and nothing here restarts them.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class spawnObj : MonoBehaviour {

    private Transform Player;

    public GameObject[] objects, noFood;
    public static float frequency = 2.5f;
    public static bool lose;
    private Transform pointParent;

    private Vector2[] spawnPoints;

    void Start ()
    {
        lose = false;

        Player = GameObject.FindWithTag("Player").transform;
        pointParent = GameObject.Find("movePoints").transform;

        spawnPoints = new Vector2[pointParent.childCount];
        for (int i = 0; i < pointParent.childCount; i++)
        {
            spawnPoints[i] = pointParent.GetChild(i).position;
        }
        StartCoroutine(SpawnObj());
        StartCoroutine(noFoodSpawn());
    }
	
	IEnumerator SpawnObj()
    {
        while (lose == false)
        {
            Instantiate(objects[Random.Range(0, objects.Length)], new Vector2(spawnPoints[Random.Range(0,spawnPoints.Length)].x, 11), Quaternion.identity);
            yield return new WaitForSeconds(frequency);
        }
    }

    IEnumerator noFoodSpawn()
    {
        // Integer Range excludes the maximum, so the first wait is 5 to 9 whole seconds and later
        // waits are 3 to 6.
        yield return new WaitForSeconds(Random.Range(5,10));
        while (lose == false)
        {
            Instantiate(noFood[Random.Range(0, noFood.Length)], new Vector2(Player.position.x, 11), Quaternion.identity);
            yield return new WaitForSeconds(Random.Range(3, 7));
        }
    }
}
