/*
 * Places the three symbol prefabs at start, each at a different random spawnpoint.
 */
using System.Collections.Generic;
using UnityEngine;

public class Symbols : MonoBehaviour
{
    public GameObject NSymbol;
    public GameObject ESymbol;
    public GameObject LambdaSymbol;

    public List<Transform> spawnpointsList = new List<Transform>();

    void Start()
    {
        Spawn();
    }

    public void Spawn()
    {
        // Each pick is removed from the list so the next cannot reuse it; with five points the
        // index ranges over 0–4, then 0–3, then 0–2. The list needs at least three entries or
        // indexing throws.
        int N = Random.Range(0, spawnpointsList.Count);
        Instantiate(NSymbol, spawnpointsList[N].position, spawnpointsList[N].rotation);
        spawnpointsList.Remove(spawnpointsList[N]);
        
        int E = Random.Range(0, spawnpointsList.Count);
        Instantiate(ESymbol, spawnpointsList[E].position, spawnpointsList[E].rotation);
        spawnpointsList.Remove(spawnpointsList[E]);
        
        int L = Random.Range(0, spawnpointsList.Count);
        Instantiate(LambdaSymbol, spawnpointsList[L].position, spawnpointsList[L].rotation);
        spawnpointsList.Remove(spawnpointsList[L]);
    }
}
