/*
 * Gives touch devices one interact button in place of the E key. On Android and iPhone, Update
 * raycasts forward over all layers and shows the GameManager's button only when the hit object
 * carries one of the interactable tags. Interact repeats the raycast and dispatches on the hit's
 * tag, mostly to components on this same object such as Door, ExitDoor, Hide and ObjectPickUp,
 * which carry out the action.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

public class MobileInteractButton : MonoBehaviour
{
    public float range = 3f;

    GameManager gm;

    /// <summary>
    /// Shared by Update and Interact; each raycast overwrites it, so it holds only the latest hit.
    /// </summary>
    RaycastHit hit;

    void Start()
    {
        gm = GameManager.instance;

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            enabled = true;
    }

    void Update()
    {
        // On other platforms the button is left as it is and nothing is raycast.
        if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            return;

        // No layer mask here, so any collider in range, even an untagged one, can block the view
        // and hide the button.
        if (Physics.Raycast(transform.position, transform.forward, out hit, range))
        {
            if (hit.transform.CompareTag("Door"))
            {
                gm.mobileInteractButton.SetActive(true);
            }
            else if (hit.transform.CompareTag("Exit Door"))
            {
                gm.mobileInteractButton.SetActive(true);
            }
            else if (hit.transform.CompareTag("Symbol"))
            {
                gm.mobileInteractButton.SetActive(true);
            }
            else if (hit.transform.CompareTag("Wardrobe"))
            {
                gm.mobileInteractButton.SetActive(true);
            }
            else if (hit.transform.CompareTag("Hideable"))
            {
                gm.mobileInteractButton.SetActive(true);
            }
            else if (hit.transform.CompareTag("Crowbar"))
            {
                gm.mobileInteractButton.SetActive(true);
            }
            else if (hit.transform.CompareTag("Plank"))
            {
                gm.mobileInteractButton.SetActive(true);
            }
            else
            {
                gm.mobileInteractButton.SetActive(false);
            }
        }
        else
        {
            gm.mobileInteractButton.SetActive(false);
        }

        if (gm == null)
            gm = GameManager.instance;
    }

    public void Interact()
    {
        if (Physics.Raycast(transform.position, transform.forward, out hit, range))
        {
            if (hit.transform.CompareTag("Door"))
            {
                // The Door component is looked up on this object, not on the hit one; the hit
                // door's OpenAndClose.isOpen decides whether it opens or closes, and is then
                // flipped.
                if (GetComponent<Door>() != null && hit.transform.GetComponent<OpenAndClose>() != null)
                {
                    if (hit.transform.GetComponent<OpenAndClose>().isOpen)
                    {
                        StartCoroutine(GetComponent<Door>().Close());
                        hit.transform.GetComponent<OpenAndClose>().isOpen = false;
                    }
                    else
                    {
                        GetComponent<Door>().Open();
                        hit.transform.GetComponent<OpenAndClose>().isOpen = true;
                    }
                }
            }            

            else if (hit.transform.CompareTag("Exit Door"))
            {
                if (hit.transform.GetComponent<OpenAndClose>() != null)
                {
                    // Code.hasKey is static and shared by every instance; without it, ExitDoor's
                    // CanNotOpenYet coroutine is run on that ExitDoor instead.
                    if (Code.hasKey)
                    {
                        GetComponent<ExitDoor>().Interact();
                        hit.transform.GetComponent<OpenAndClose>().isOpen = true;
                    }
                    else
                    {
                        GetComponent<ExitDoor>().StartCoroutine(GetComponent<ExitDoor>().CanNotOpenYet());
                    }
                }
            }

            else if (hit.transform.CompareTag("Symbol"))
            {
                if (GetComponent<SymbolProperty>() != null)
                {
                    GetComponent<SymbolProperty>().Interact();
                }
            }

            else if (hit.transform.CompareTag("Wardrobe"))
            {
                if (GetComponent<Code>() != null)
                {
                    GetComponent<Code>().Interact();
                }
            }

            else if (hit.transform.CompareTag("Hideable"))
            {
                if (GetComponent<Hide>() != null)
                {
                    // Toggles: if already hidden it leaves, otherwise HideUnder performs its own
                    // raycast with Hide's mask and range, which may differ from this one.
                    if (GetComponent<Hide>().isHidden)
                    {
                        GetComponent<Hide>().Dismount();
                    }
                    else
                    {
                        GetComponent<Hide>().HideUnder();
                    }
                }
            }

            else if (hit.transform.CompareTag("Crowbar"))
            {
                if (GetComponent<ObjectPickUp>() != null)
                {
                    // PickUp raycasts again itself and takes the object only if it is on its
                    // pickUp layers and no crowbar is held.
                    GetComponent<ObjectPickUp>().PickUp();
                }
            }

            else if (hit.transform.CompareTag("Plank"))
            {
                // A plank can be knocked loose only while a crowbar is held; clearing
                // ExitDoor.plank and making its Rigidbody non-kinematic lets physics drop it.
                if (ObjectPickUp.hasCrowbar)
                {
                    ExitDoor.plank = false;

                    if (hit.transform.GetComponent<Rigidbody>() != null)
                    {
                        hit.transform.GetComponent<Rigidbody>().isKinematic = false;
                    }
                }
            }
        }
    }
}
