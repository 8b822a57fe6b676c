/*
 * Start restores saved quality, resolution scale, environment detail and sensitivity, and Update
 * then applies the static isPaused flag every frame. Escape and PauseGame toggle the flag, while
 * ResumeGame and MainMenu clear it. A paused frame shows the menu, disables the player controller,
 * frees the cursor, hides the mobile controls and sets time scale to 0; an unpaused frame reverses
 * these by platform. The Set methods are value handlers that apply a setting and store it under
 * the keys Start reads back. Everything here leans on GameManager.instance.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Static, so it outlives scene loads; MainMenu clears it before loading so the next scene does
    /// not start paused.
    /// </summary>
    public static bool isPaused;
    public GameObject pauseMenu;
    public AudioMixer musicMixer;
    public AudioMixer soundMixer;
    public Slider sensitivitySlider;
    public Dropdown enviromentDetailDropdown;
    public GameObject[] enviromentDetailGroups;

    public int[] width;
    public int[] height;

    void Start()
    {
        // Restore Settings
        if(GameManager.instance.graphicsDropdown != null)
            GameManager.instance.graphicsDropdown.value = PlayerPrefs.GetInt("GraphicsDropdown", 3);
        // The two keys have different defaults (3 for "GraphicsDropdown", 0 for "Quality");
        // SetGraphics later stores the same index in both.
        QualitySettings.SetQualityLevel(PlayerPrefs.GetInt("Quality", 0));
        // Shadow distance is tied to the fog end distance, matching GameManager.
        QualitySettings.shadowDistance = RenderSettings.fogEndDistance;
        QualitySettings.resolutionScalingFixedDPIFactor = PlayerPrefs.GetFloat("3DResolution", 1);
        #region Enviroment Detail Restore
        // Enviroment Detail
        int detail = PlayerPrefs.GetInt("EnviromentDetailDropdown", 1);
        enviromentDetailDropdown.value = detail;
        for (int i = 0; i < enviromentDetailGroups.Length; i++)
        {
            if (enviromentDetailGroups[i] != null)
            {
                if (i != detail)
                    enviromentDetailGroups[i].SetActive(false);
                else
                    enviromentDetailGroups[detail].SetActive(true);
            }
        }
        #endregion

        if (sensitivitySlider != null)
        {
            sensitivitySlider.value = PlayerPrefs.GetFloat("Sensitivity", 1.5f);
        }
    }

    void Update()
    {
        // Escape only flips the flag; the block below applies the resulting state every frame,
        // however it changed.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (isPaused)
                isPaused = false;
            else
                isPaused = true;
        }

        if(isPaused)
        {
            pauseMenu.SetActive(true);

            GameManager.instance.fpsController.enabled = false;

            // Both platforms behave the same when paused: free visible cursor and mobile controls
            // hidden.
            if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;

                for (int i = 0; i < GameManager.instance.mobileControls.Length; i++)
                {
                    if (GameManager.instance.mobileControls[i] != null)
                        GameManager.instance.mobileControls[i].SetActive(false);
                }
            }
            else
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;

                for (int i = 0; i < GameManager.instance.mobileControls.Length; i++)
                {
                    if (GameManager.instance.mobileControls[i] != null)
                        GameManager.instance.mobileControls[i].SetActive(false);
                }
            }
            
            // Update keeps running at time scale 0, so Escape can still unpause; only time-scaled
            // work such as HighScore's timer stops.
            Time.timeScale = 0f;
        }
        else
        {
            Time.timeScale = 1;
            pauseMenu.SetActive(false);

            GameManager.instance.fpsController.enabled = true;

            // Desktop locks and hides the cursor and keeps mobile controls hidden. Mobile keeps
            // the cursor free, shows the drop button only with the crowbar, and shows the
            // controls.
            if (Application.platform != RuntimePlatform.Android && Application.platform != RuntimePlatform.IPhonePlayer)
            {
                Cursor.lockState = CursorLockMode.Locked;
                Cursor.visible = false;

                for (int i = 0; i < GameManager.instance.mobileControls.Length; i++)
                {
                    if (GameManager.instance.mobileControls[i] != null)
                        GameManager.instance.mobileControls[i].SetActive(false);
                }
            }
            else
            {
                Cursor.lockState = CursorLockMode.None;
                Cursor.visible = true;

                if (GameManager.instance.dropObjectButton != null)
                {
                    if (ObjectPickUp.hasCrowbar)
                        GameManager.instance.dropObjectButton.SetActive(true);
                    else
                        GameManager.instance.dropObjectButton.SetActive(false);
                }

                for (int i = 0; i < GameManager.instance.mobileControls.Length; i++)
                {
                    if (GameManager.instance.mobileControls[i] != null)
                        GameManager.instance.mobileControls[i].SetActive(true);
                }
            }
        }
    }

    public void PauseGame()
    {
        if (isPaused)
            isPaused = false;
        else
            isPaused = true;
    }

    public void ResumeGame()
    {
        isPaused = false;
    }

    public void MainMenu()
    {
        isPaused = false;
        Time.timeScale = 1;
        // Time.timeScale persists across scene loads, so it is reset before loading.
        SceneManager.LoadScene("Main Menu");
    }

    public void SetSensitivity(float sensitivity)
    {
        PlayerPrefs.SetFloat("Sensitivity", sensitivity);
        // Writes and then reads back the same key, so both axes of the static MouseLook get the
        // value just set.
        MouseLook.YSensitivity = MouseLook.XSensitivity = PlayerPrefs.GetFloat("Sensitivity", 1.5f);
    }

    public void SetMusicVolume(float volume)
    {
        // The slider value goes unchanged into the mixer parameter "Volume", so the slider range
        // must match that parameter's range.
        musicMixer.SetFloat("Volume", volume);
    }

    public void SetSoundVolume(float volume)
    {
        soundMixer.SetFloat("Volume", volume);
    }

    /// <summary>
    /// The same index is used as both dropdown position and quality level, so the dropdown options
    /// must be in quality-level order.
    /// </summary>
    public void SetGraphics(int index)
    {
        PlayerPrefs.SetInt("GraphicsDropdown", index);

        PlayerPrefs.SetInt("Quality", index);
        QualitySettings.SetQualityLevel(index, true);
        // Reapplies the saved resolution scale after switching the quality level.
        QualitySettings.resolutionScalingFixedDPIFactor = PlayerPrefs.GetFloat("3DResolution", 1);
        QualitySettings.shadowDistance = RenderSettings.fogEndDistance;
    }

    public void SetEnviromentDetail(int index)
    {
        PlayerPrefs.SetInt("EnviromentDetailDropdown", index);
        // Same single-active-group rule as in Start, driven by the chosen index.
        for (int i = 0; i < enviromentDetailGroups.Length; i++)
        {
            if (enviromentDetailGroups[i] != null)
            {
                if (i != index)
                    enviromentDetailGroups[i].SetActive(false);
                else
                    enviromentDetailGroups[index].SetActive(true);
            }
        }
    }

    public void SetResolution(float value)
    {
        QualitySettings.resolutionScalingFixedDPIFactor = value;
        PlayerPrefs.SetFloat("3DResolution", value);

        // Resets the dropdown to the saved graphics index, which can fire its change handler.
        if (GameManager.instance.graphicsDropdown != null)
            GameManager.instance.graphicsDropdown.value = PlayerPrefs.GetInt("GraphicsDropdown", 3);
    }
}
