/*
 * Times a run across scene loads with one persistent object. The first instance survives loads; a
 * copy created in a later scene resets the survivor's seconds, reruns its Start and destroys
 * itself. Start decides from the scene name whether timing runs and which map's PlayerPrefs keys
 * to use. Update adds frame time to seconds and saves it, and in the "Win" scene, where timing is
 * off, shows the current and best times through texts taken from GameManager. Best times are only
 * read here.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class HighScore : MonoBehaviour
{
    /// <summary>
    /// Private static reference to the surviving object, checked by every later copy's Awake.
    /// </summary>
    private static HighScore instance;
    public bool isTiming;
    public float seconds;

    public Text yourTimeText;
    public Text bestTimeText;

    /// <summary>
    /// Keeps the last timed map, so the Win scene shows the times for the map played just before
    /// it.
    /// </summary>
    private string map = "House";

    private void Awake()
    {
        // A copy created by loading a level again destroys itself; the first instance times
        // that level from zero.
        if (instance != null)
        {
            instance.seconds = 0;
            instance.Start();
            Destroy(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
    }

    void Start()
    {
        // On the surviving instance this runs in the scene where it was created, and again from
        // Awake in each scene that brings a copy, so isTiming and map follow the current scene.
        if (SceneManager.GetActiveScene().name == "House" || SceneManager.GetActiveScene().name == "Hospital")
            isTiming = true;
        else
            isTiming = false;

        if (SceneManager.GetActiveScene().name == "House")
        {
            // Clears the previous run's time when the level starts, before Update writes the new
            // one.
            PlayerPrefs.DeleteKey("HouseCurrentTime");

            map = "House";
        }
        else if (SceneManager.GetActiveScene().name == "Hospital")
        {
            PlayerPrefs.DeleteKey("HospitalCurrentTime");

            map = "Hospital";
        }
        else if (SceneManager.GetActiveScene().name == "Win")
        {
            // The Win scene's texts belong to GameManager; Update fetches them again if they are
            // still null at this point.
            yourTimeText = GameManager.instance.yourTimeText;
            bestTimeText = GameManager.instance.bestTimeText;
        }
    }

    void Update()
    {
        DontDestroyOnLoad(gameObject);

        if (isTiming)
        {
            // Time.deltaTime is scaled by Time.timeScale, so the count stops while PauseMenu holds
            // it at 0.
            seconds += Time.deltaTime;

            if (map == "House")
            {
                PlayerPrefs.DeleteKey("HouseCurrentTime");
                // Saved every frame, so the latest time is already in PlayerPrefs when a scene
                // change stops timing.
                PlayerPrefs.SetFloat("HouseCurrentTime", seconds);
            }
            else if (map == "Hospital")
            {
                PlayerPrefs.DeleteKey("HospitalCurrentTime");
                PlayerPrefs.SetFloat("HospitalCurrentTime", seconds);
            }
        }
        else
        {
            if (yourTimeText != null)
            {
                if (SceneManager.GetActiveScene().name == "Win")
                {
                    if (map == "House")
                        yourTimeText.text = "Your Time: " + PlayerPrefs.GetFloat("HouseCurrentTime", 0).ToString("f0");

                    if (map == "Hospital")
                        yourTimeText.text = "Your Time: " + PlayerPrefs.GetFloat("HospitalCurrentTime", 0).ToString("f0");
                }
            }
            if (bestTimeText != null)
            {
                if (SceneManager.GetActiveScene().name == "Win")
                {
                    if (map == "House")
                        bestTimeText.text = "Best Time: " + PlayerPrefs.GetFloat("HouseBestTime", 0).ToString("f0");

                    if (map == "Hospital")
                        bestTimeText.text = "Best Time: " + PlayerPrefs.GetFloat("HospitalBestTime", 0).ToString("f0");
                }
            }
        }

        // Retries the lookup each frame in case the texts were unavailable when Start ran.
        if (SceneManager.GetActiveScene().name == "Win")
        {
            if(yourTimeText == null)
                yourTimeText = GameManager.instance.yourTimeText;
            if (bestTimeText == null)
                bestTimeText = GameManager.instance.bestTimeText;
        }
    }
}
