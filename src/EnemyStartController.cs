/*
 * The agent chases the player until it is within attackRadius. It then fades, switches the map
 * from outside to the house, respawns the usable objects, resets the player to the spawnpoint with
 * the normal view distance, turns on the main enemy and destroys itself.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

[RequireComponent(typeof(NavMeshAgent))]
public class EnemyStartController : MonoBehaviour
{
    private NavMeshAgent agent;
    private Transform target;
    public float attackRadius = 1.5f;
    /// <summary>
    /// This flag is set before Transition starts, so the coroutine starts only once while the
    /// player stays in range during the wait.
    /// </summary>
    private bool isTransitioning;

    private void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        target = GameManager.instance.fpsController.transform;
    }

    private void Update()
    {
        if (agent != null && target != null)
        {
            // The destination is refreshed every frame so the path follows the moving player.
            agent.SetDestination(target.position);

            if (Vector3.Distance(transform.position, target.position) <= attackRadius &&
                GameManager.instance.fpsController != null && !isTransitioning)
            {
                isTransitioning = true;
                StartCoroutine(Transition());
            }
        }
    }




    private IEnumerator Transition()
    {
        FadeImage.fadeIn = true;



        // Waits 2.5 seconds after setting fadeIn before the map changes.
        yield return new WaitForSeconds(2.5f);

        //disable and enable parts of the map!
        if (GameManager.instance.house != null && GameManager.instance.outside != null)
        {
            GameManager.instance.house.SetActive(true);
            GameManager.instance.outside.SetActive(false);

            UsableObjectSpawner.instance.Spawn();
        }




        //PLAYER REFERENCE
        #region PLAYER REFERENCE
        GameManager.instance.fpsController.transform.position = GameManager.instance.playerSpawnpoint.position;
        FixedTouchField.TouchDist = Vector2.zero;
        GameManager.instance.fpsController.transform.rotation = GameManager.instance.playerSpawnpoint.rotation;
        GameManager.instance.disableObjectsDistance = GameManager.instance.disableObjectsDistanceNormal;
        GameManager.instance.fpsController.GetComponentInChildren<Camera>().farClipPlane = GameManager.instance.disableObjectsDistanceNormal;
        // Fog ends one unit short of the view distance, and shadows reach as far as the fog. For
        // example, a normal distance of 50 puts fog and shadows at 49.
        RenderSettings.fogEndDistance = GameManager.instance.disableObjectsDistance - 1;
        QualitySettings.shadowDistance = RenderSettings.fogEndDistance;
        if (GameManager.instance.graphicsDropdown != null)
        {
            // Restores the saved graphics choice, or 3 when none is saved.
            GameManager.instance.graphicsDropdown.value = PlayerPrefs.GetInt("GraphicsDropdown", 3);
        }
        #endregion

        //ENEMY REFERENCE
        #region ENEMY REFERENCE
        GameManager.instance.enemy.SetActive(true);
        #endregion


        FadeImage.fadeIn = false;



        // Removing this chaser leaves the GameManager enemy to take over.
        Destroy(gameObject);
    }


    private void OnDrawGizmosSelected()
    {

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, attackRadius);
    }

}
