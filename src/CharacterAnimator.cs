/*
 * Each frame, passes the NavMeshAgent's current speed, as a fraction of its maximum speed, to the
 * child Animator's speedPercent parameter, damped over 0.1 seconds.
 */
using UnityEngine;
using UnityEngine.AI;

public class CharacterAnimator : MonoBehaviour
{
    const float locomotionAnimationSmoothTime = 0.1f;

    NavMeshAgent agent;
    Animator animator;

    private void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        animator = GetComponentInChildren<Animator>();
    }

    void Update()
    {
        if (agent != null)
        {
            // For example, moving at 1.5 with a speed of 3 gives 0.5.
            float speedPercent = agent.velocity.magnitude / agent.speed;
            animator.SetFloat("speedPercent", speedPercent, locomotionAnimationSmoothTime, Time.deltaTime);
        }
    }
}
