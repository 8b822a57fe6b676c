// Stands in for Unity's Standard Assets MouseLook: the look sensitivity the first-person controller
// turns by.
namespace UnityStandardAssets.Characters.FirstPerson
{
    public class MouseLook
    {
        public static float XSensitivity = 2f;
        public static float YSensitivity = 2f;
    }
}
