// Stands in for Unity's Standard Assets first-person controller: walks the player along its own
// forward and right, and turns the player (yaw) and its camera (pitch) by the look input.
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class FirstPersonController : MonoBehaviour
    {
        public float m_WalkSpeed = 5;
        public float m_RunSpeed = 10;
        public float horizontal;
        public float vertical;

        void Update()
        {
            float speed = Input.GetKey(KeyCode.LeftShift) ? m_RunSpeed : m_WalkSpeed;
            Vector3 move = transform.forward * (vertical + Input.GetAxis("Vertical")) + transform.right * (horizontal + Input.GetAxis("Horizontal"));
            transform.position += move * speed * Time.deltaTime;

            float yaw = Input.GetAxis("Mouse X") * MouseLook.XSensitivity + FixedTouchField.TouchDist.x;
            float pitch = Input.GetAxis("Mouse Y") * MouseLook.YSensitivity + FixedTouchField.TouchDist.y;
            if (yaw != 0)
                transform.rotation = transform.rotation * Quaternion.Euler(0, yaw, 0);
            Camera cam = GetComponentInChildren<Camera>();
            if (pitch != 0 && cam != null)
                cam.transform.localRotation = cam.transform.localRotation * Quaternion.Euler(-pitch, 0, 0);
        }
    }
}
