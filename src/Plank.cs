/*
 * When E is pressed, a forward ray checks for a Plank within range. If one is hit and
 * ObjectPickUp.hasCrowbar is set, ExitDoor.plank is cleared and the plank's Rigidbody is handed
 * over to physics.
 */
using UnityEngine;

public class Plank : MonoBehaviour
{
    public float range = 3;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            Remove();
        }
    }

    private void Remove()
    {
        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, range))
        {
            if (hit.transform.CompareTag("Plank") && ObjectPickUp.hasCrowbar)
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
