/*
 * Runs the player's E-key interactions across the scenes by casting a ray forward from this object
 * and starting scripted coroutines. Flags chain the story together: CarFix sets canInvestigate for
 * the fence, the footsteps sound it plays enables the Act 1 exit, and a crowbar-less visit to the
 * Act 2 exit enables pickup, which sets hasCrowbar for the next visit. Scene objects are found by
 * tag in Start and looked up again in Update whenever a reference is null. The coroutines share
 * the static FadeImage, Dialogue, Objective, PickUp and CinematicManager members with other
 * scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Interaction : MonoBehaviour
{

    public float range = 3f;
    public LayerMask realize;
    public LayerMask pickUp;
    AudioSource footsteps;

    UnityStandardAssets.Characters.FirstPerson.FirstPersonController fpsController;

    Transform player;
    Transform point;
    public float slowSpeed = 3f;

    Transform holdPoint;
    bool canInvestigate = false;

    /// <summary>
    /// Set once the footsteps sound is playing and never cleared afterwards.
    /// </summary>
    bool canRunToExitAct1 = false;
    bool canRunToExitAct2 = false;
    bool canPickUp = false;
    bool hasCrowbar = false;

    Transform crowbarObject;

    GameObject hospital;
    Animator enemyAnim;
    AudioSource[] enemyAudio;

    ParticleSystem soulSuckerEffect;

    void Start()
    {
        footsteps = GameObject.FindGameObjectWithTag("Footsteps 1").GetComponent<AudioSource>();
        fpsController = GetComponentInParent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
        player = GameObject.FindGameObjectWithTag("Player").transform;
        point = GameObject.FindGameObjectWithTag("Point").transform;
        holdPoint = GameObject.FindGameObjectWithTag("Hold Point").transform;
        hospital = GameObject.FindGameObjectWithTag("Hospital");

        // In Act 2 the enemy's sounds are disabled until Act2DoorRun turns them back on when the
        // exit door opens.
        if (SceneManager.GetActiveScene().name == "Act 2 The Hospital")
        {
            soulSuckerEffect = GameObject.FindGameObjectWithTag("Soul Sucker Effect").GetComponent<ParticleSystem>();

            if (GameObject.FindGameObjectWithTag("Enemy").GetComponent<Animator>() != null)
            {
                enemyAnim = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Animator>();
                enemyAudio = enemyAnim.GetComponents<AudioSource>();

                for (int i = 0; i < enemyAudio.Length; i++)
                {
                       enemyAudio[i].enabled = false;
                }
        
            }
        }

        // In Act 1 the hospital stays hidden until Fence reveals it behind a fade.
        if (SceneManager.GetActiveScene().name == "Act 1 Car Fix")
        {
            hospital.SetActive(false);
        }

        else
        {
            hospital.SetActive(true);
        }

        // In Act 2 the exit interaction is available from the start, with no earlier step needed.
        if (SceneManager.GetActiveScene().name == "Act 2 The Hospital")
        {
            canRunToExitAct2 = true;
        }

        else
        {
            canRunToExitAct2 = false;
        }
        
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            // This has no flag check; CarFix tests the ray, its tag and the part count itself, so
            // presses anywhere else do nothing.
            StartCoroutine(CarFix());
        }

        if (Input.GetKeyDown(KeyCode.E) && canPickUp == true)
        {
            ObjectPickUp();
        }

        if (Input.GetKeyDown(KeyCode.E) && canInvestigate == true)
        {
            StartCoroutine(Fence());
        }

        if (Input.GetKeyDown(KeyCode.E) && canRunToExitAct1 == true)
        {
            StartCoroutine(Act1DoorRun());
        }

        if (Input.GetKeyDown(KeyCode.E) && canRunToExitAct2 == true)
        {
            StartCoroutine(Act2DoorRun());
        }


        // The footsteps are started by CarFix, so after the repair scene an E press on the exit
        // door runs the Act 1 cinematic.
        if (footsteps.isPlaying)
        {
            canRunToExitAct1 = true;
        }

        // These checks look up again any reference that became null, such as an object destroyed
        // or not yet present when Start ran.
        if (footsteps == null)
        {
            footsteps = GameObject.FindGameObjectWithTag("Footsteps 1").GetComponent<AudioSource>();
        }

        if (fpsController == null)
        {
            fpsController = GetComponentInParent<UnityStandardAssets.Characters.FirstPerson.FirstPersonController>();
        }

        if (player == null)
        {
            player = GameObject.FindGameObjectWithTag("Player").transform;
        }

        if (point == null)
        {
            point = GameObject.FindGameObjectWithTag("Point").transform;
        }

        if (holdPoint == null)
        {
            holdPoint = GameObject.FindGameObjectWithTag("Hold Point").transform;
        }
        if (hospital == null)
        {
            hospital = GameObject.FindGameObjectWithTag("Hospital");
        }

        if (SceneManager.GetActiveScene().name == "Act 2 The Hospital")
        {
            if (soulSuckerEffect == null)
            {
                soulSuckerEffect = GameObject.FindGameObjectWithTag("Soul Sucker Effect").GetComponent<ParticleSystem>();
            }

            // The enemy is looked up again on every Act 2 frame; the cached animator and audio are
            // only replaced while they are still null.
            if (GameObject.FindGameObjectWithTag("Enemy").GetComponent<Animator>() != null && enemyAnim == null)
            {
                enemyAnim = GameObject.FindGameObjectWithTag("Enemy").GetComponent<Animator>();
            }

            if (GameObject.FindGameObjectWithTag("Enemy").GetComponents<AudioSource>() != null && enemyAudio == null)
            {
                enemyAudio = enemyAnim.GetComponents<AudioSource>();
            }
        }
    }


    void ObjectPickUp()
    {
        RaycastHit pickHit;
        // Only colliders on the pickUp layers within range can be hit.
        if (Physics.Raycast(transform.position, transform.forward, out pickHit, range, pickUp))
        {
            if (pickHit.transform.CompareTag("Crowbar"))
            {
                hasCrowbar = true;
                crowbarObject = pickHit.transform;
                // Turning off the collider and making the body kinematic stops physics from
                // pushing the crowbar once it is parented to the hold point and follows it.
                crowbarObject.GetComponent<CapsuleCollider>().enabled = false;
                crowbarObject.GetComponent<Rigidbody>().isKinematic = true;

                crowbarObject.position = holdPoint.position;
                crowbarObject.rotation = holdPoint.rotation;
                crowbarObject.SetParent(holdPoint);
                
            }
        }
    }

    IEnumerator CarFix()
    {
        RaycastHit carHit;

        
        // All three conditions must hold: a car within range on the realize layers, with at least
        // three collected parts.
        if (Physics.Raycast(transform.position, transform.forward, out carHit, range, realize) && PickUp.amount >= 3 && carHit.transform.CompareTag("Car"))
        {
            // Clearing the count makes a second E press fail the check above, so the scene does
            // not start again.
            PickUp.amount = 0;

            StartCoroutine(Dialogue.instance.DialogueText("Done! Should work hopefully... Let's get the hell out of here!", 5f));
            StartCoroutine(Objective.instance.UnsetObjectiveText());

            // From the press, the footsteps play at 3s, the objective appears at 26s (3+4+11+8),
            // and the fence hint and canInvestigate follow at 28s.
            yield return new WaitForSeconds(3f);

            footsteps.Play();

            yield return new WaitForSeconds(4f);
            
            StartCoroutine(Dialogue.instance.DialogueText("What the... What... What was that?", 8f));

            yield return new WaitForSeconds(11f);
            
            StartCoroutine(Dialogue.instance.DialogueText("I should see what's going on...", 6f));
            
            yield return new WaitForSeconds(8f);

            Objective.instance.SetObjectiveText("Investigate the shuffling");

            yield return new WaitForSeconds(2f);
            StartCoroutine(Dialogue.instance.DialogueText("Maybe I should check that strange fence over there. It looks pretty easy to get over it.", 12f));

            canInvestigate = true;
        }
    }

    IEnumerator Fence()
    {
        RaycastHit hit;

        // This ray has no layer mask, so the first collider of any layer decides whether the fence
        // is hit.
        if (Physics.Raycast(transform.position, transform.forward, out hit, range) && hit.transform.CompareTag("Hospital Fence"))
        {
            // Clearing the flag at once keeps a repeated E press during the fade from starting the
            // sequence again.
            canInvestigate = false;

            // Movement is zeroed and the controller disabled so the player stays still while the
            // screen fades and is moved.
            fpsController.m_WalkSpeed = 0;
            fpsController.m_RunSpeed = 0;
            fpsController.enabled = false;

            FadeImage.fadeIn = true;

           hospital.SetActive(false);
            
            yield return new WaitForSeconds(5f);

            // The hospital is shown and the player placed at the Point marker while the screen is
            // faded, then the fade is lifted.
            hospital.SetActive(true);
            player.position = point.position;

            FadeImage.fadeIn = false;

            yield return new WaitForSeconds(3f);
            fpsController.m_WalkSpeed = 3;
            fpsController.m_RunSpeed = 3;
            fpsController.enabled = true;
            // These lines override the 3s set just above, so walking and running both use
            // slowSpeed after the fence.
            fpsController.m_WalkSpeed = slowSpeed;
            fpsController.m_RunSpeed = slowSpeed;

            StartCoroutine(Dialogue.instance.DialogueText("What is this place? By the looks of it, it's a hospital.", 8f));

            canInvestigate = false;
        }
    }

    IEnumerator Act1DoorRun()
    {
        RaycastHit exitHit;

        if (Physics.Raycast(transform.position, transform.forward, out exitHit, range) && exitHit.transform.CompareTag("Exit Door"))
        {
            // The player object is swapped for the cinematic camera, whose animator plays state 1
            // during the 8-second wait.
            CinematicManager.player.SetActive(false);
            CinematicManager.cinematicCam.SetActive(true);
            CinematicManager.cinematicCam.GetComponent<Animator>().SetInteger("State", 1);

            if (exitHit.transform.GetComponent<Animator>() != null)
            {
                exitHit.transform.GetComponent<Animator>().SetBool("Open", true);
            }

            yield return new WaitForSeconds(8f);

            FadeImage.fadeIn = true;

            // Moves on to the next scene in build order, so the scene order in the build settings
            // decides where Act 1 leads.
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }

    IEnumerator Act2DoorRun()
    {
        RaycastHit doorHit;

        if (Physics.Raycast(transform.position, transform.forward, out doorHit, range) && doorHit.transform.CompareTag("Exit Door"))
        {
            // Without the crowbar the door only explains itself, and after 12s the Find: Crowbar
            // objective appears and canPickUp allows ObjectPickUp.
            if (hasCrowbar == false)
            {
                StartCoroutine(Dialogue.instance.DialogueText("It's locked... I think I know how to open it... Let's see if I can find something useful.", 10f));
                StartCoroutine(Objective.instance.UnsetObjectiveText());

                yield return new WaitForSeconds(12f);

                Objective.instance.SetObjectiveText("Find: Crowbar");

                canPickUp = true;
            }

            else
            {
                // With the crowbar the player is frozen, the door opens, the enemy sounds disabled
                // in Start come back, and the attack, effect, fade and next scene follow at 1s,
                // 2s, 4s and 8s.
                fpsController.m_WalkSpeed = 0;
                fpsController.m_RunSpeed = 0;
                fpsController.enabled = false;

                //Open door

                doorHit.transform.GetComponentInParent<Animator>().SetBool("Open", true);

                for (int i = 0; i < enemyAudio.Length; i++)
                {
                    enemyAudio[i].enabled = true;
                }

                yield return new WaitForSeconds(1f);

                enemyAnim.SetBool("Attack", true);

                yield return new WaitForSeconds(1f);
                soulSuckerEffect.Play();

                yield return new WaitForSeconds(2f);

                FadeImage.fadeIn = true;

                yield return new WaitForSeconds(4f);

                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);

            }
        }
    }
}
