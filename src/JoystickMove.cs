/*
 * Each frame copies the on-screen joystick's horizontal and vertical values into the
 * FirstPersonController on the same object, which RequireComponent ensures exists.
 */
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;

[RequireComponent(typeof(FirstPersonController))]
public class JoystickMove : MonoBehaviour
{
    private FirstPersonController fpsController;
    /// <summary>
    /// Must be assigned, because Update reads it without a null check.
    /// </summary>
    public FixedJoystick fixedJoystick;

    void Start()
    {
        fpsController = GetComponent<FirstPersonController>();
    }

    void Update()
    {
        if(fpsController != null)
        {
            fpsController.horizontal = fixedJoystick.Horizontal;
            fpsController.vertical = fixedJoystick.Vertical;
        }
    }
}
