/*
 * While isTiming is set, shows the time since Start as minutes:seconds and saves both parts to
 * PlayerPrefs. When isTiming is off, it shows the saved current and best times instead.
 */
using UnityEngine;
using UnityEngine.UI;

public class Timer : MonoBehaviour
{
    public bool isTiming;
    public Text timer;
    public Text highScore;
    private float startTime;
    [HideInInspector]
    public int minutes, seconds;

    void Start()
    {
        // Time.time at start-up, so the count starts when this component starts, not when the game
        // launches.
        startTime = Time.time;
    }

    void Update()
    {
        if (isTiming)
        {
            float t = Time.time - startTime;

            // Example: t = 125.7 truncates to 125, giving minutes 2 and seconds 5, shown as "2:5"
            // with no zero padding.
            minutes = ((int)t / 60);
            seconds = ((int)t % 60);

            if (timer != null)
                timer.text = "Your Time: " + minutes + ":" + seconds;

            PlayerPrefs.SetFloat("CurrentMinutes", minutes);
            PlayerPrefs.SetFloat("CurrentSeconds", seconds);
        }
        else
        {
            if (timer != null)
                timer.text = "Your Time: " + PlayerPrefs.GetFloat("CurrentMinutes", minutes) + ":" + PlayerPrefs.GetFloat("CurrentSeconds", seconds);

            if (highScore != null)
                highScore.text = "Best Time: " + PlayerPrefs.GetFloat("TimerMinutes", 0) + ":" + PlayerPrefs.GetFloat("TimerSeconds", 0);
        }
    }
}
