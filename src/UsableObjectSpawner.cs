using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places the crowbar at one of its spawn points once the intro ends.
/// </summary>
public class UsableObjectSpawner : MonoBehaviour
{
    public static UsableObjectSpawner instance;

    public GameObject crowbar;

    public List<Transform> spawnpointsList = new List<Transform>();

    private void Awake()
    {
        instance = this;
    }

    public void Spawn()
    {
        int i = Random.Range(0, spawnpointsList.Count);
        Instantiate(crowbar, spawnpointsList[i].position, spawnpointsList[i].rotation);
    }
}
