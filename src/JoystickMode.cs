/// <summary>
/// Three joystick axis modes: all axes, horizontal only, or vertical only.
/// </summary>
public enum JoystickMode
{
    AllAxis,
    Horizontal,
    Vertical
}
