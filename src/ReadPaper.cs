/*
 * Shows a note as a UI image: pressing E while looking at a PaperObjectHolder on the mask layers
 * copies its sprite to the image tagged "Paper" and destroys the scene object, and pressing E
 * again hides it. While the image is active, Update pauses time and disables the first-person
 * controller.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class ReadPaper : MonoBehaviour
{
    public float range = 3f;

    public LayerMask mask;

    UnityEngine.UI.Image paper;

    FirstPersonController fpsController;

    AudioSource footsteps;

    bool playSound;

    void Start()
    {
        paper = GameObject.FindGameObjectWithTag("Paper").GetComponent<UnityEngine.UI.Image>();
        fpsController = GetComponentInParent<FirstPersonController>();
        footsteps = GameObject.FindGameObjectWithTag("Footsteps 2").GetComponent<AudioSource>();

        paper.gameObject.SetActive(false);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            if (!paper.gameObject.activeInHierarchy)
            {
                ShowPaper();
            }
            else
            {
                HidePaper();
            }
        }

        if (paper.gameObject.activeInHierarchy)
        {
            fpsController.enabled = false;
            // A timeScale of zero stops deltaTime-based motion, but Update and key input keep
            // running, so E can still close the note.
            Time.timeScale = 0f;
        }
        else
        {
            fpsController.enabled = true;
            Time.timeScale = 1f;
        }

        // playSound holds the footsteps back until the newspaper is closed, then plays them once.
        if (!paper.gameObject.activeInHierarchy && playSound)
        {
            playSound = false;
            footsteps.Play();
        }

        if (paper == null)
        {
            paper = GameObject.FindGameObjectWithTag("Paper").GetComponent<UnityEngine.UI.Image>();
        }

        if (footsteps == null)
        {
            footsteps = GameObject.FindGameObjectWithTag("Footsteps 2").GetComponent<AudioSource>();
        }
    }

    void ShowPaper()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.forward, out hit, range, mask))
        {
            if (hit.transform.GetComponent<PaperObjectHolder>() != null)
            {
                paper.gameObject.SetActive(true);

                PaperObjectHolder paperHolder = hit.transform.GetComponent<PaperObjectHolder>();

                paper.sprite = paperHolder.paper.sprite;

                Destroy(hit.transform.gameObject);
            }

            // Destroy takes effect at frame end, so hit.transform is still usable here; this check
            // also runs for objects without a holder.
            if (hit.transform.CompareTag("Medlia Hospital Newspaper"))
            {
                playSound = true;
            }
        }
    }

    void HidePaper()
    {
        paper.gameObject.SetActive(false);
    }
}
