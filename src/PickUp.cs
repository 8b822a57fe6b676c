/*
 * Collects car parts: once Realize.canPickUp is set, pressing E destroys the first object on mask
 * within range and adds one to a shared count.
 */
using UnityEngine;

public class PickUp : MonoBehaviour
{
    public float range = 3f;
    public LayerMask mask;

    /// <summary>
    /// Static and shared with Interaction.CarFix, which needs at least 3 and then sets it back to
    /// 0.
    /// </summary>
    public static int amount;

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && Realize.canPickUp == true)
        {
            Interact();
        }
    }

    void Interact()
    {
        RaycastHit hit;
        if (Physics.Raycast(transform.position, transform.forward, out hit, range, mask))
        {
            amount += 1;
            Destroy(hit.collider.gameObject);
        }
    }
}
