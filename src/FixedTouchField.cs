using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// The touch area for looking around: TouchDist is the pointer's movement in the current frame.
/// </summary>
public class FixedTouchField : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public static Vector2 TouchDist;

    public void OnPointerDown(PointerEventData eventData)
    {
        TouchDist = Vector2.zero;
    }

    public void OnDrag(PointerEventData eventData)
    {
        TouchDist = eventData.delta;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        TouchDist = Vector2.zero;
    }

    void LateUpdate()
    {
        TouchDist = Vector2.zero;
    }
}
