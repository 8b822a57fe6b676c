/*
 * Static access point that places the crowbar prefab at one random spawnpoint each time Spawn is
 * called; the last instance to wake is the one stored.
 */
using UnityEngine;

public class UsableObjectSpawner : MonoBehaviour
{
    public static UsableObjectSpawner instance;

    public GameObject crowbar;

    public Transform[] spawnpoints;

    int randomSpot;


    void Awake()
    {
        instance = this;
    }

    public void Spawn()
    {
        randomSpot = Random.Range(0, spawnpoints.Length);

        Instantiate(crowbar, spawnpoints[randomSpot].position, spawnpoints[randomSpot].rotation);
    }
}
