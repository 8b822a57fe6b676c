using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private Transform target;

    public float sensitivity = 5;
    public float distanceFromTarget = 2; //how far from the target we are. will be the player
    public Vector2 pitchMinMax = new Vector2(-40, 85); //min and max pitch that the camera will rotate (40 up and 85 down)
    public float rotationSmoothTime = .12f;

    Vector3 rotationSmoothVelocity;
    Vector3 currentRotation;

    float yaw;
    float pitch;

    void Start()
    {
        target = GameObject.FindGameObjectWithTag("LookPoint").transform; //takes the position of the child of player
    }


    void Update()
    {
        // Re-applied every frame so the cursor stays locked even if something else unlocks it.
        Cursor.lockState = CursorLockMode.Locked;
        Cursor.visible = false;

        if (target == null)
        {
            target = GameObject.FindGameObjectWithTag("LookPoint").transform; //takes the position of the child of player
        }
    }

    void LateUpdate()
    {
        yaw += Input.GetAxis("Mouse X") * sensitivity; //allows the camera to move horizontally with the mouse
        pitch -= Input.GetAxis("Mouse Y") * sensitivity; //allows the camera to move vertically with the mouse
        pitch = Mathf.Clamp(pitch, pitchMinMax.x, pitchMinMax.y); //clamps the min and max pitch based on the pitchMinMax vector

        // Smoothing the pitch/yaw pair together lags both axes by about rotationSmoothTime (0.12
        // s) behind the mouse.
        currentRotation = Vector3.SmoothDamp(currentRotation, new Vector3(pitch, yaw), ref rotationSmoothVelocity, rotationSmoothTime);
        transform.eulerAngles = currentRotation;

        // Offsetting back along the smoothed forward keeps the camera on a sphere of radius
        // distanceFromTarget around the look point, so the view always aims at it.
        transform.position = target.position - transform.forward * distanceFromTarget; //takes the opposite of the camera (by .forward) multiplied by the distanceFromTarget to set it behind the player
    }
}
