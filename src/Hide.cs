/*
 * Lets the player hide by looking at an object on the mask layers within range and pressing E,
 * which switches from the player camera to a camera found under that object and freezes the
 * first-person controller. Update drives everything: it shows a prompt while such an object is in
 * view, reads input, then applies isHidden. Any horizontal or vertical input leaves the hiding
 * spot. Other components can also call HideUnder and Dismount directly.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

[RequireComponent(typeof(Camera))]
public class Hide : MonoBehaviour
{
    /// <summary>
    /// Hiding is applied by Update every frame from isHidden; leaving is applied once, while the
    /// player camera is still off.
    /// </summary>
    public float range = 3f;

    Camera cam;
    Camera hideCam;
    public LayerMask mask;

    public bool isHidden;

    FirstPersonController fpsController;

    Animator hideTextAnim;

    void Start()
    {
        cam = GetComponent<Camera>();
        fpsController = GetComponentInParent<FirstPersonController>();
        hideTextAnim = GameObject.FindGameObjectWithTag("Hide Text").GetComponent<Animator>();
    }

    void Update()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.forward, out hit, range, mask))
        {
            if (hideTextAnim != null)
            {
                hideTextAnim.SetBool("State", true);
            }
        }
        else
        {
            if (hideTextAnim != null)
            {
                hideTextAnim.SetBool("State", false);
            }
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            HideUnder();
        }

        // Dismount runs after HideUnder in the same frame, so pressing E while holding a movement
        // key ends with isHidden false and no camera switch.
        if (Input.GetButton("Horizontal"))
        {
            Dismount();
        }

        if (Input.GetButton("Vertical"))
        {
            Dismount();
        }

        // Setting isHidden elsewhere takes effect on the next Update.
        if (isHidden)
        {
            if (hideCam != null)
            {
                hideCam.enabled = true;
            }

            cam.enabled = false;
            fpsController.enabled = false;
            fpsController.m_WalkSpeed = 0f;
            fpsController.m_RunSpeed = 0f;
        }
        else if (!cam.enabled)
        {
            if (hideCam != null)
            {
                hideCam.enabled = false;
            }

            cam.enabled = true;
            fpsController.enabled = true;
            // Speeds are set back to 3 on leaving, whatever they were before hiding.
            fpsController.m_WalkSpeed = 3f;
            fpsController.m_RunSpeed = 3f;
        }

        if (fpsController == null)
        {
            fpsController = GetComponentInParent<FirstPersonController>();
        }

        if (hideTextAnim == null)
        {
            hideTextAnim = GameObject.FindGameObjectWithTag("Hide Text").GetComponent<Animator>();
        }
    }

    public void HideUnder()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.forward, out hit, range, mask))
        {
            // Objects without a Camera on them or their children are ignored, so only spots that
            // carry a view of their own can be hidden in.
            if (hit.transform.GetComponentInChildren<Camera>() != null)
            {
                hideCam = hit.transform.GetComponentInChildren<Camera>();
                
                isHidden = true;
            }            
        }
    }

    public void Dismount()
    {
        isHidden = false;
    }
}
