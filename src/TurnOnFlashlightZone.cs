/*
 * Turns GameManager's flashlight on while an object tagged "Player" is inside this trigger, and
 * off when it leaves. Unity sends these messages only when the collider is a trigger and one of
 * the two objects has a Rigidbody.
 */
using UnityEngine;

public class TurnOnFlashlightZone : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            if (GameManager.instance.flashlight != null)
                GameManager.instance.flashlight.SetActive(true);
        }
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            if (GameManager.instance.flashlight != null)
                GameManager.instance.flashlight.SetActive(false);
        }
    }
}
