/*
 * When the player enters this trigger, it spawns the enemy prefab at the spawnpoint and destroys
 * itself, so it fires only once.
 */
using UnityEngine;

public class EnemyStartTrigger : MonoBehaviour
{
    public GameObject enemy;
    public Transform enemySpawnpoint;

    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player") && enemy != null && enemySpawnpoint != null)
        {
            Instantiate(enemy, enemySpawnpoint.position, enemySpawnpoint.rotation);
            Destroy(gameObject);
        }
    }
}
