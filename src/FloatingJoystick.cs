/*
 * Drives a floating joystick that stays hidden until pressed, then appears centred on the press
 * point. Drags measure from that point to set inputVector and the handle offset, and releasing
 * hides it again and zeroes the input.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class FloatingJoystick : Joystick
{
    Vector2 joystickCenter = Vector2.zero;

    void Start()
    {
        background.gameObject.SetActive(false);
    }

    public override void OnDrag(PointerEventData eventData)
    {
        Vector2 direction = eventData.position - joystickCenter;

        // The radius is half the background width, so with a width of 100 an offset of (25,0)
        // gives (0.5,0), and anything beyond 50 is normalized to length 1.
        inputVector = (direction.magnitude > background.sizeDelta.x / 2f) ? direction.normalized : direction / (background.sizeDelta.x / 2f);
        ClampJoystick();
        handle.anchoredPosition = (inputVector * background.sizeDelta.x / 2f) * handleLimit;
    }

    public override void OnPointerDown(PointerEventData eventData)
    {
        background.gameObject.SetActive(true);
        background.position = eventData.position;
        // Resetting the handle here matters because OnPointerUp only hides the background and
        // leaves the handle where the last drag put it.
        handle.anchoredPosition = Vector2.zero;
        // Drags are measured from this press point, not from the background's earlier position.
        joystickCenter = eventData.position;
    }

    public override void OnPointerUp(PointerEventData eventData)
    {
        background.gameObject.SetActive(false);
        inputVector = Vector2.zero;
    }
}
