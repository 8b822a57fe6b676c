/*
 * Lets the player carry one crowbar at a time: E picks up one in view and Q drops it. The static
 * hasCrowbar lets other code, such as the plank interaction, check whether one is held.
 */
using UnityEngine;

public class ObjectPickUp : MonoBehaviour
{
    public Transform holdPoint;

    public static bool hasCrowbar;

    Transform crowbarObject;

    public LayerMask pickUp;
    public float range = 3f;
    
    void Start()
    {
        // Reset when the scene starts because static fields outlive scene loads.
        hasCrowbar = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E))
        {
            PickUp();
        }

        if (Input.GetKeyDown(KeyCode.Q))
        {
            if (hasCrowbar)
               Drop();
        }
    }

    public void PickUp()
    {
        RaycastHit hit;

        // Only objects on the pickUp layers can be taken, and only if they are also tagged
        // Crowbar and no crowbar is held.
        if (Physics.Raycast(transform.position, transform.forward, out hit, range, pickUp))
        {
            if (hit.transform.CompareTag("Crowbar") && !hasCrowbar)
            {
                hasCrowbar = true;
                crowbarObject = hit.transform;
                // Disabling the collider and making the Rigidbody kinematic keeps it from
                // colliding or falling while parented to holdPoint; the crowbar must have both
                // components.
                crowbarObject.GetComponent<CapsuleCollider>().enabled = false;
                crowbarObject.GetComponent<Rigidbody>().isKinematic = true;
                crowbarObject.position = holdPoint.position;
                crowbarObject.rotation = holdPoint.rotation;
                crowbarObject.SetParent(holdPoint);
            }
        }
    }

    public void Drop()
    {
        if (crowbarObject != null)
        {
            hasCrowbar = false;

            crowbarObject.GetComponent<CapsuleCollider>().enabled = true;
            crowbarObject.GetComponent<Rigidbody>().isKinematic = false;
            // The crowbar is released where it was held and falls under physics once unparented.
            crowbarObject.position = holdPoint.position;
            crowbarObject.rotation = holdPoint.rotation;
            crowbarObject.SetParent(null);
        }
    }
}
