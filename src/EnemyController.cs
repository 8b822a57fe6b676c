using UnityEngine;
using UnityEngine.SceneManagement;

public class EnemyController : MonoBehaviour
{
    [HideInInspector]
    public Transform target;
    public float radius = 5;
    public float attackRadius = 1.5f;
    public float openDoorRadius = 3;

    private UnityEngine.AI.NavMeshAgent agent;

    private UnityStandardAssets.Characters.FirstPerson.FirstPersonController fpsController;

    private UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration vignette;

    public Transform[] moveSpots;
    private int randomSpot;

    public static Transform collectedSymbolPos;

    public static bool collectedSymbol;



    void Start()
    {
        target = GameObject.FindGameObjectWithTag("Player").transform;
        agent = GetComponent<UnityEngine.AI.NavMeshAgent>();
        fpsController = target.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
        vignette = target.GetComponentInChildren<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();

        randomSpot = Random.Range(0, moveSpots.Length);
    }


    /// <summary>
    /// Per frame: chase inside radius, else patrol moveSpots; a collected symbol overrides patrol
    /// and raises speed; hiding drops the chase; nearby doors are opened.
    /// </summary>
    void Update()
    {
        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("Player").transform;
        }

        // Re-fetch references that became null, for example after the player object was replaced.
        if (fpsController == null)
        {
            fpsController = target.GetComponent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
        }

        if (vignette == null)
        {
            vignette = target.GetComponentInChildren<UnityStandardAssets.ImageEffects.VignetteAndChromaticAberration>();
        }

        float distance = Vector3.Distance(target.position, transform.position);


        //if player is hidden enemy loses track

        if (target.GetComponentInChildren<Hide>() != null)
        {
            if (!target.GetComponentInChildren<Hide>().isHidden)
            {
                // Chasing the player cancels any pending trip to a collected symbol.
                if (distance <= radius && target != null)
                {
                    //move towards player
                    agent.SetDestination(target.position);

                    //stop going towards the collectedSymbol
                    if (collectedSymbolPos != null)
                    {
                        collectedSymbolPos = null;
                        collectedSymbol = false;
                    }
                }
                #region SPEED
                //set the speed of the enemy based on whether the player has collected the symbol or not AND what scene its in
                if (collectedSymbol)
                {
                    if (SceneManager.GetActiveScene().name == "House")
                    {
                        agent.speed = 6f;
                    }

                    else if (SceneManager.GetActiveScene().name == "Hospital")
                    {
                        agent.speed = 4f;
                    }
                }

                else if (SceneManager.GetActiveScene().name == "House")
                {
                    agent.speed = 2f;
                }

                else if (SceneManager.GetActiveScene().name == "Hospital")
                {
                    agent.speed = 1.5f;
                }

                #endregion

                //moveSpots
                //picks a new random position once the current one is reached
                if (Vector3.Distance(transform.position, moveSpots[randomSpot].position) <= 0.2f && !collectedSymbol)
                {
                    randomSpot = Random.Range(0, moveSpots.Length);
                }
                // Reaching attackRadius (1.5) ends the round by loading the Lose scene.
                if (distance <= attackRadius)
                {
                    SceneManager.LoadScene("Lose");
                }

                // Clamping before the change keeps intensity in 0.25 to 0.75 at the start of each
                // frame; the += or -= below can push it past that by one frame's deltaTime.
                vignette.intensity = Mathf.Clamp(vignette.intensity, 0.25f, 0.75F);

                //move towards player
                if (distance <= radius)
                {
                    //move towards player
                    agent.SetDestination(target.position);
                    // Rises about 1 per second while chasing; from 0.25 it reaches the 0.75 cap in
                    // roughly half a second.
                    vignette.intensity += Time.deltaTime;
                }

                //go to random pos
                else if (distance > radius && !collectedSymbol)
                {
                    if (moveSpots[randomSpot] != null)
                    {
                        agent.SetDestination(moveSpots[randomSpot].position);
                    }
                    vignette.intensity -= Time.deltaTime;
                }


                //boolean for when the player has collected the symbol, the enemy will go the the player's collector.
                //when the enemy gets to the collectedSymbolPos, it will set the collectedSymbolPos/Pos back to null/false 
                if (collectedSymbol)
                {
                    //if the collectedSymbolPos is not null, then set the destination to it.
                    if (collectedSymbolPos != null)
                    {
                        agent.SetDestination(collectedSymbolPos.position);
                    }

                    //if the enemy goes to the position of the collectedSymbolPos, then it will check if its within 0.2 distance and if the symbol has been 
                    //collected

                    if (Vector3.Distance(transform.position, collectedSymbolPos.position) <= 0.2f && collectedSymbolPos != null)
                    {
                        collectedSymbolPos = null;
                        collectedSymbol = false;
                    }

                }
            }

            else
            {
                // A hidden player also cancels the trip to the symbol.
                if (collectedSymbolPos != null)
                {
                    collectedSymbolPos = null;
                    collectedSymbol = false;
                }

                if (moveSpots[randomSpot] != null)
                {
                    agent.SetDestination(moveSpots[randomSpot].position);
                }

                vignette.intensity -= Time.deltaTime;

                if (Vector3.Distance(transform.position, moveSpots[randomSpot].position) <= 0.2f)
                {
                    randomSpot = Random.Range(0, moveSpots.Length);
                }
            }
        }
        //when there is a door within openDoorRadius of the enemy and it's not the exit door, open it
        for (int i = 0; i < FindObjectsOfType<OpenAndClose>().Length; i++)
        {
            if (Vector3.Distance(transform.position, FindObjectsOfType<OpenAndClose>()[i].transform.position) <= openDoorRadius
                && !FindObjectsOfType<OpenAndClose>()[i].CompareTag("Exit Door") && FindObjectsOfType<OpenAndClose>()[i] != null)
            {
                OpenAndClose openAndClose = FindObjectsOfType<OpenAndClose>()[i];

                if (!openAndClose.isOpen)
                {
                    // Marked open even without an Animator, so such a door is never retried.
                    openAndClose.isOpen = true;

                    if (openAndClose.GetComponentInParent<Animator>() != null)
                    {
                        openAndClose.GetComponentInParent<Animator>().SetBool("Open", true);

                        if (openAndClose.GetComponent<BoxCollider>() != null)
                        {
                            // A trigger collider stops blocking the agent once the door is open.
                            openAndClose.GetComponent<BoxCollider>().isTrigger = true;
                        }

                        if (openAndClose.GetComponent<AudioSource>() != null)
                        {
                            openAndClose.GetComponent<AudioSource>().Play();
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Red shows the chase radius, yellow the attack radius.
    /// </summary>
    private void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        Gizmos.DrawWireSphere(transform.position, radius);

        Gizmos.color = Color.yellow;
        Gizmos.DrawWireSphere(transform.position, attackRadius);
    }
}
