/*
 * Turns the character toward the input direction relative to the camera. It moves through a
 * CharacterController at walk or run speed plus gravity, and sets Locomotion from the speed it
 * actually reached.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    private float velocityY;
    private float turnSmoothVelocity;

    private Transform cam;

    public float walkSpeed = 1;
    public float runSpeed = 2;
    public float gravity = Physics.gravity.y;

    public float turnSmoothTime = 0.1f;
    public float speedSmoothTime = 0.1f;

    private Animator anim;
    private CharacterController controller;

    private void Start()
    {
        anim = GetComponentInChildren<Animator>();
        controller = GetComponent<CharacterController>();
        cam = Camera.main.transform;
    }

    void Update()
    {
        if (cam == null)
        {
            cam = Camera.main.transform;
        }

        Vector2 inputDir = new Vector2(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"));
        Vector2 inputDirNormalized = inputDir.normalized;

        float targetSpeed;

        if (inputDirNormalized != Vector2.zero)
        {
            // Atan2(x, y) is the input's angle from straight ahead, plus the camera yaw. For
            // example, input (1,0) with a yaw of 90 gives 180.
            float targetRotation = Mathf.Atan2(inputDirNormalized.x, inputDirNormalized.y) * Mathf.Rad2Deg + cam.eulerAngles.y;
            transform.eulerAngles = Vector3.up * Mathf.SmoothDampAngle(transform.eulerAngles.y, targetRotation, ref turnSmoothVelocity, turnSmoothTime);
        }

        bool running = Input.GetKey(KeyCode.LeftShift);

        targetSpeed = ((running) ? runSpeed : walkSpeed) * inputDirNormalized.magnitude;


        velocityY += Time.deltaTime * gravity;

        Vector3 velocity = transform.forward * targetSpeed + Vector3.up * velocityY;

        if (controller.isGrounded)
        {
            // The reset comes after velocity is built, so a grounded character still gets one
            // frame of gravity that presses it down.
            velocityY = 0;
        }
        controller.Move(velocity * Time.deltaTime);

        targetSpeed = new Vector2(controller.velocity.x, controller.velocity.z).magnitude;

        // When running, full run speed maps to 1; when walking, full walk speed maps to 0.5.
        float animationSpeedPercent = ((running) ? targetSpeed / runSpeed : targetSpeed / walkSpeed * .5f);
        anim.SetFloat("Locomotion", animationSpeedPercent, speedSmoothTime, Time.deltaTime);
    }
}
