using UnityEngine;

public class MouseClamp : MonoBehaviour
{
    void Update()
    {
        // On Android the cursor is left free for touch input; elsewhere it is locked unless the
        // game is paused.
        if (Application.platform == RuntimePlatform.Android)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        else
        {
            //if the user pauses the game, then unlock and show the cursor, otherwise lock and hide it
            if (PauseMenu.isPaused)
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;
            }

            else
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;
            }
        }
    }
}
