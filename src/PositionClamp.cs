/*
 * Each frame clamps this object's world position to -100..100 on every axis, so (150, -5, -230)
 * becomes (100, -5, -100).
 */
using UnityEngine;

public class PositionClamp : MonoBehaviour
{
    private void Update()
    {
        transform.position = new Vector3(Mathf.Clamp(transform.position.x, -100, 100), Mathf.Clamp(transform.position.y, -100, 100), Mathf.Clamp(transform.position.z, -100, 100));
    }
}
