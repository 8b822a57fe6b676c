using UnityEngine;

public class SeeTrigger : MonoBehaviour
{
    Transform target;
    public bool isTargeting;
    UnityEngine.AI.NavMeshAgent agent;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        agent = GetComponentInParent<UnityEngine.AI.NavMeshAgent>();
    }
    /// <summary>
    /// Looks up the player and the parent NavMeshAgent again whenever either is null.
    /// </summary>
    private void Update()
    {
        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }

        if (agent == null)
        {
            agent = GetComponentInParent<UnityEngine.AI.NavMeshAgent>();
        }
    }

    /// <summary>
    /// isTargeting turns true while the Player is inside this trigger, and only once both the
    /// player and the agent have been found.
    /// </summary>
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (agent != null && target != null)
            {
                isTargeting = true;
            }
        }
    }

    /// <summary>
    /// Leaving clears the flag under the same conditions, so if the agent or player is lost the
    /// flag keeps its last value.
    /// </summary>
    private void OnTriggerExit(Collider other)
    {

        if (other.CompareTag("Player"))
        {
            if (agent != null && target != null)
            {
                isTargeting = false;
            }
        }

    }
}
