/*
 * Spawns falling objects for the saved location for as long as the static lose is false. Start
 * gathers each location's food and no-food arrays into jagged arrays indexed by the saved "bgNum",
 * so Start has to run before playTap or noThanksScript start SpawnObj. On each tick a random
 * object appears at the top. If it is food, it may be swapped for a no-food object, with a chance
 * that grows with level. A second no-food object is then placed above it in the player's column.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ObjSpawn : MonoBehaviour {

    private Transform Player;

    //nofood
    public GameObject[] ChinaNoFood, cityNoFood, jungleNoFood, marsNoFood, mountainsNoFood;

    public static float frequency = 2;
    public static bool lose;

    private GameObject rndObj, noFoodObj;

    //FOOD
    public GameObject[] chinaFood, cityFood, jungleFood, marsFood, mountainsFood;
    public GameObject[][] allObjects, allNoFood;
 
    void Start ()
    {
        // The saved bgNum indexes these arrays as well as bgChange's backgrounds, so the slot
        // order has to line up with the background order.
        allObjects = new GameObject[5][];
        allNoFood = new GameObject[5][];
        allObjects[1] = chinaFood;
        allNoFood[1] = ChinaNoFood;

        allObjects[0] = cityFood;
        allNoFood[0] = cityNoFood;

        allObjects[2] = jungleFood;
        allNoFood[2] = jungleNoFood;

        allObjects[3] = marsFood;
        allNoFood[3] = marsNoFood;

        allObjects[4] = mountainsFood;
        allNoFood[4] = mountainsNoFood;

        lose = false;
        Player = GameObject.FindWithTag("Player").transform;
	}
	
	public IEnumerator SpawnObj()
    {
        while (lose == false)
        {
            rndObj = Instantiate(allObjects[PlayerPrefs.GetInt("bgNum")][Random.Range(0, allObjects[PlayerPrefs.GetInt("bgNum")].Length)], new Vector2(Random.Range(-4.1f, 4.1f), 11), Quaternion.identity);
            // Range(0,100) gives 0 to 99, so rnd <= level has a (level+1)% chance; at level 9,
            // food is replaced 10% of the time.
            int rnd = Random.Range(0, 100);
            if (rnd <= PlayerPrefs.GetInt("level") && rndObj.tag == "food")
            {
                Instantiate(allNoFood[PlayerPrefs.GetInt("bgNum")][Random.Range(0, allNoFood[PlayerPrefs.GetInt("bgNum")].Length)], rndObj.transform.position, Quaternion.identity);
                Destroy(rndObj);
            }
            // The second object is clamped to x within ±4.45 and placed 4 to 6.5 units above the
            // first one, so it arrives later, lined up with the player's position at spawn time.
            noFoodObj = Instantiate(allNoFood[PlayerPrefs.GetInt("bgNum")][Random.Range(0, allNoFood[PlayerPrefs.GetInt("bgNum")].Length)], new Vector2(Mathf.Clamp(Player.position.x, -4.45f, 4.45f), rndObj.transform.position.y + Random.Range(4,6.5f)), Quaternion.identity);
            yield return new WaitForSeconds(frequency);
        }
    }
}
