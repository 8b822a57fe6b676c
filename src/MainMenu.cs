/*
 * Drives the menu and the Win and Lose screens. Button handlers start coroutines that play the
 * transition, open the door, move the camera and hide the UI, then after three seconds load the
 * House or Hospital scene or quit. hasStarted, set by those coroutines, makes Update fade the
 * music out. On Win and Lose, any key runs Retry, which returns to the menu after the door opens,
 * showing an ad first if one is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;

public class MainMenu : MonoBehaviour
{
    public bool cursor;

    public int number;

    bool isOpening;
    bool hasStarted;

    public Animator cameraAnim;
    public Animator doorAnim;

    public AudioSource door;
    public AudioSource music;
    public AudioSource transition;

    public GameObject ui;

    public Slider loadingProgressSlider;

    public Text loadingProgressText;

    void Start()
    {
        if (ui != null)
        {
            ui.SetActive(true);
        }

        if (loadingProgressSlider != null)
        {
            loadingProgressSlider.gameObject.SetActive(false);
        }

        if (loadingProgressText != null)
        {
            loadingProgressText.gameObject.SetActive(false);
        }
    }

    void Update()
    {
        // Applied every frame, so this flag decides the cursor state for as long as the component
        // runs.
        if (cursor)
        {
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }
        else
        {
            Cursor.lockState = CursorLockMode.Locked;
            Cursor.visible = false;
        }

        if (hasStarted)
        {
            // Volume drops by one per second of frame time; AudioSource clamps it at zero, so full
            // volume is silent after one second.
            music.volume -= Time.deltaTime;
        }

        if (SceneManager.GetActiveScene().name == "Win" || SceneManager.GetActiveScene().name == "Lose")
        {
            // isOpening is set at the start of Retry, so a key held across frames starts only one
            // Retry.
            if (Input.anyKey && !isOpening)
            {
                StartCoroutine(Retry());
            }
        }
    }

    public void House()
    {
        StartCoroutine(OpenHouse());
    }

    public void Hospital()
    {
        StartCoroutine(OpenHospital());
    }

    public void QuitGame()
    {
        StartCoroutine(Quit());
    }

    IEnumerator OpenHouse()
    {
        hasStarted = true;

        transition.Play();
        doorAnim.SetBool("Open", true);

        if (!door.isPlaying)
        {
            door.Play();
        }

        cameraAnim.SetBool("State", true);

        if (ui != null)
        {
            ui.SetActive(false);
        }

        // The three-second wait lets the door and camera animations play before the scene is
        // replaced.
        yield return new WaitForSeconds(3f);

        SceneManager.LoadScene("House");
    }

    IEnumerator OpenHospital()
    {
        hasStarted = true;

        transition.Play();
        doorAnim.SetBool("Open", true);

        if (!door.isPlaying)
        {
            door.Play();
        }

        cameraAnim.SetBool("State", true);

        if (ui != null)
        {
            ui.SetActive(false);
        }

        yield return new WaitForSeconds(3f);

        SceneManager.LoadScene("Hospital");
    }

    IEnumerator Quit()
    {
        hasStarted = true;

        transition.Play();
        doorAnim.SetBool("Open", true);

        if (!door.isPlaying)
        {
            door.Play();
        }

        cameraAnim.SetBool("State", true);

        if (ui != null)
        {
            ui.SetActive(false);
        }

        yield return new WaitForSeconds(3f);

        Application.Quit();
    }

    IEnumerator Retry()
    {
        isOpening = true;

        doorAnim.SetBool("Open", true);

        door.Play();

        yield return new WaitForSeconds(3f);


        // The ad is shown only if the video is ready; either way the menu loads right after.
        if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
        }

        SceneManager.LoadScene("Main Menu");
    }
}
