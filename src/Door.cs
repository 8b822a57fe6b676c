using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Door : MonoBehaviour
{

    //when the user interacts with the door, it will open or close it
    //through the animator of the door


    public float range = 3;


    /// <summary>
    /// openRate (0.75 s) debounces E presses so the open/close animation can't be retriggered
    /// mid-swing.
    /// </summary>
    float timeToOpen;
    float openRate = 0.75f;

    private void Update()
    {
        // The ray is cast again in Open/Close; they only act when it still hits a door.
        if (Input.GetKeyDown(KeyCode.E) && Time.time >= timeToOpen)
        {
            if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, range))
            {
                if (hit.collider.CompareTag("Door"))
                {
                    if (hit.transform.GetComponent<OpenAndClose>() != null)
                    {
                        //if the door's OpenAndClose script is false (not opened), then run Open()
                        if (hit.transform.GetComponent<OpenAndClose>().isOpen == false)
                        {
                            timeToOpen = Time.time + openRate;
                            Open();
                        }

                        //if its not false (its true), then run Close()
                        else
                        {
                            timeToOpen = Time.time + openRate;
                            StartCoroutine(Close());

                        }
                    }

                }
            }
        }
    }



    //gets the hit.collider of anything the player touches
    //if its a door, then get the component animator as it holds the Animator script
    //if the door is not open yet, then it will set its bool "Open" in the animator to true, and will play other stuff to do with 
    //the door, such as SFX and Smoke VFX
    public void Open()
    {
        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, range))
        {
            if (hit.collider.CompareTag("Door"))
            {
                if (hit.transform.GetComponent<OpenAndClose>() != null)
                {
                    OpenAndClose openAndClose = hit.transform.GetComponent<OpenAndClose>();

                    if (openAndClose.isOpen == false)
                    {
                        openAndClose.isOpen = true;

                        // Assumes the door has an Animator on itself or a parent.
                        hit.collider.GetComponentInParent<Animator>().SetBool("Open", true);

                        //play SFX
                        if (hit.transform.GetComponent<AudioSource>() != null)
                        {
                            AudioSource sound = hit.transform.GetComponent<AudioSource>();
                            float pitch = Random.Range(.9f, 1.2f);
                            // Random.Range gives 0.9 to 1.2, so the final pitch is 1.9 to 2.2.
                            sound.pitch = 1 + pitch;
                            sound.Play();
                        }

                        //play Smoke VFX
                        if (hit.transform.GetComponentInChildren<ParticleSystem>() != null)
                        {
                            ParticleSystem particle = hit.transform.GetComponentInChildren<ParticleSystem>();
                            // The smoke child is destroyed after playing, so it only appears the
                            // first time a door opens.
                            StartCoroutine(PlaySmoke(particle));
                        }

                        //if it has a BoxCollider, then change its isTrigger to true so that its easier to go through the door
                        if (hit.transform.GetComponent<BoxCollider>() != null)
                        {
                            // A trigger collider lets the player walk through the open door.
                            hit.transform.GetComponent<BoxCollider>().isTrigger = true;
                        }
                    }
                }
            }
        }
    }

    //closes the door and allows certain things to play, like this:

    //gets the hit collider of anything the player touches
    //if its a door, then get the component animator as it holds the Animator script
    //if the door is open, then it will set its bool "Open" in the animator to false, and will play other stuff to do with 
    //the door, such as SFX

    //it will also have a delay that gives the door's animation time to finish before closing the door
    //then the door's box collider stops the player from going into the door
    public IEnumerator Close()
    {
        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, range))
        {
            if (hit.collider.CompareTag("Door"))
            {
                if (hit.transform.GetComponent<OpenAndClose>() != null)
                {
                    OpenAndClose openAndClose = hit.transform.GetComponent<OpenAndClose>();

                    if (openAndClose.isOpen == true)
                    {
                        openAndClose.isOpen = false;

                        hit.collider.GetComponentInParent<Animator>().SetBool("Open", false);

                        //play SFX
                        if (hit.transform.GetComponent<AudioSource>() != null)
                        {
                            AudioSource sound = hit.transform.GetComponent<AudioSource>();
                            // Close pitch ends up 1.5 to 1.9, lower than opening.
                            float pitch = Random.Range(.5f, .9f);
                            sound.pitch = 1 + pitch;
                            sound.Play();
                        }

                        // The collider stays a trigger for 0.6 s while the door swings shut, so
                        // the player isn't shoved.
                        yield return new WaitForSeconds(.6F);

                        //if it has a BoxCollider, then change its isTrigger to false so that the door collides with the player's capsule collider
                        if (hit.transform.GetComponent<BoxCollider>() != null)
                        {
                            hit.transform.GetComponent<BoxCollider>().isTrigger = false;
                        }
                    }
                }
            }
        }
    }

    //allows for the smoke effect to play before being destroyed
    //it's attached to the Open method
    private IEnumerator PlaySmoke(ParticleSystem smokeEffect)
    {
        smokeEffect.Play();

        yield return new WaitForSeconds(1F);

        Destroy(smokeEffect.gameObject);
    }
}
