/*
 * Counts time down each frame and loads Main Menu once it reaches zero, ten seconds by default.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadLevel : MonoBehaviour
{
    public float time = 10f;
    
    void Update()
    {
        time -= Time.deltaTime;

        if (time <= 0f)
        {
            SceneManager.LoadScene("Main Menu");
        }
        
    }
}
