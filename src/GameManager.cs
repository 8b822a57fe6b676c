/*
 * Holds scene-wide references and display settings behind a static instance that other scripts
 * read. Awake loads the saved fog choice into the toggle. Start applies that choice to fog, camera
 * far clip, fog end and shadow distance, and shows the outside with the house hidden. In the
 * "House" and "Hospital" scenes, Update enables only renderers within disableObjectsDistance of
 * the player and sets lights and buttons by platform. In any scene with a fog toggle, Update keeps
 * the fog and no-fog LOD groups matching the toggle, which SetFog also does when it saves a new
 * choice.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;
using UnityEngine.UI;

public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake with no duplicate check; PauseMenu, HighScore, TurnOnFlashlightZone and
    /// CinematicManager's peers read it.
    /// </summary>
    public static GameManager instance;

    /// <summary>
    /// Radius for Update's renderer culling; Start overwrites it with disableObjectsDistanceStart,
    /// so the value set here or in the inspector is replaced.
    /// </summary>
    public float disableObjectsDistance = 18;
    public float disableObjectsDistanceNormal = 8;
    public float disableObjectsDistanceStart = 18;

    // Mobile
    public GameObject mobileInteractButton;
    public GameObject dropObjectButton;
    public GameObject mobilePauseButton;
    public GameObject[] mobileControls;

    // Info
    public UnityEngine.UI.Text infoText;

    // Lights
    public Light mainLight;
    public GameObject[] lights;

    // Highscore
    public Text yourTimeText;
    public Text bestTimeText;

    // Graphics
    public Toggle fogSave;

    public GameObject[] noFogLodObjects;
    public GameObject[] fogLodObjects;

    public Slider resolutionSlider;
    public Dropdown graphicsDropdown;

    public GameObject[] dustEffects;

    public MeshRenderer[] allMeshes;
    public SkinnedMeshRenderer[] allSkinedMeshes;

    // Player
    public Transform playerSpawnpoint;
    public FirstPersonController fpsController;

    // Enemy
    public GameObject enemy;

    public GameObject house;
    public GameObject outside;

    public GameObject flashlight;

    private void Awake()
    {
        instance = this;

        if(fogSave != null)
        {
            // "Fog" defaults to 1, so a first run has fog on; any stored value of 0 or below turns
            // it off.
            if(PlayerPrefs.GetInt("Fog", 1) <= 0)
                fogSave.isOn = false;
            else
                fogSave.isOn = true;
        }
    }

    private void Start()
    {
        // Only mobile builds get the higher frame-rate target; other platforms keep the engine
        // default.
        if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            Application.targetFrameRate = 120;

        if (fogSave != null)
        {
            if (fogSave.isOn)
            {
                RenderSettings.fog = true;

                // One value drives three limits: with the default 18, the camera draws to 18
                // units, fog ends at 16, and shadows are drawn out to 16.
                fpsController.GetComponentInChildren<Camera>().farClipPlane = disableObjectsDistanceStart;

                RenderSettings.fogEndDistance = disableObjectsDistanceStart - 2;
                QualitySettings.shadowDistance = RenderSettings.fogEndDistance;

                // Setting a dropdown's value fires its onValueChanged when the value differs, so
                // any handler wired to it runs here too.
                if(graphicsDropdown != null)
                    graphicsDropdown.value = PlayerPrefs.GetInt("GraphicsDropdown", 3);
            }
            else
                RenderSettings.fog = false;
        }

        if(resolutionSlider != null)
        {
            // The slider mirrors the current DPI scaling factor; assigning it can also fire its
            // change event.
            resolutionSlider.value = QualitySettings.resolutionScalingFixedDPIFactor;
        }

        disableObjectsDistance = disableObjectsDistanceStart;

        // The house starts hidden and the outside shown, and only when both are assigned.
        if(house != null && outside != null)
        {
            house.SetActive(false);
            outside.SetActive(true);
        }
    }

    private void Update()
    {
        // Culling and platform setup run only in these two scene names; elsewhere the mesh arrays
        // and buttons are not touched.
        if (SceneManager.GetActiveScene().name == "House" || SceneManager.GetActiveScene().name == "Hospital")
        {
            for (int i = 0; i < allMeshes.Length; i++)
            {
                if (allMeshes[i] != null)
                {
                    // Distance is measured to each renderer's transform position. With a radius of
                    // 18, a renderer at 18.0 stays enabled (<=) and one at 18.1 is switched off.
                    if (Vector3.Distance(fpsController.transform.position, allMeshes[i].transform.position) <= disableObjectsDistance)
                        allMeshes[i].enabled = true;
                    else
                        allMeshes[i].enabled = false;
                }
            }
            for (int i = 0; i < allSkinedMeshes.Length; i++)
            {
                if (allSkinedMeshes[i] != null)
                {
                    if (Vector3.Distance(fpsController.transform.position, allSkinedMeshes[i].transform.position) <= disableObjectsDistance)
                        allSkinedMeshes[i].enabled = true;
                    else
                        allSkinedMeshes[i].enabled = false;
                }
            }

            // Mobile turns every entry in lights off and shows the drop button only while
            // ObjectPickUp.hasCrowbar is set. Other platforms turn the lights on and hide all
            // three buttons. Both set the main light to 2.
            if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
            {
                for (int i = 0; i < lights.Length; i++)
                {
                    if (lights[i] != null)
                        lights[i].SetActive(false);
                }

                // These button fields are used without null checks, so they must be assigned in
                // the House and Hospital scenes.
                mobilePauseButton.SetActive(true);

                if (ObjectPickUp.hasCrowbar)
                    dropObjectButton.SetActive(true);
                else
                    dropObjectButton.SetActive(false);

                mainLight.intensity = 2;
            }
            else
            {
                for (int i = 0; i < lights.Length; i++)
                {
                    if (lights[i] != null)
                        lights[i].SetActive(true);
                }

                mobileInteractButton.SetActive(false);
                mobilePauseButton.SetActive(false);
                dropObjectButton.SetActive(false);

                mainLight.intensity = 2;
            }
        }

        // Runs every frame in every scene, so the LOD groups follow the toggle even if it changes
        // without SetFog being called.
        if (fogSave != null)
        {
            if (fogSave.isOn)
            {
                for (int i = 0; i < noFogLodObjects.Length; i++)
                {
                    if (noFogLodObjects[i] != null)
                        noFogLodObjects[i].SetActive(false);
                }
                for (int i = 0; i < fogLodObjects.Length; i++)
                {
                    if (fogLodObjects[i] != null)
                        fogLodObjects[i].SetActive(true);
                }
            }
            else
            {
                for (int i = 0; i < noFogLodObjects.Length; i++)
                {
                    if (noFogLodObjects[i] != null)
                        noFogLodObjects[i].SetActive(true);
                }
                for (int i = 0; i < fogLodObjects.Length; i++)
                {
                    if (fogLodObjects[i] != null)
                        fogLodObjects[i].SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Saves the choice as 1 or 0 under "Fog", which Awake reads on the next load; fogEndDistance
    /// itself is not changed here.
    /// </summary>
    public void SetFog(bool isFog)
    {
        if (isFog)
        {
            // Fog
            RenderSettings.fog = true;
            PlayerPrefs.SetInt("Fog", 1);

            // Lods
            for (int i = 0; i < noFogLodObjects.Length; i++)
            {
                if (noFogLodObjects[i] != null)
                    noFogLodObjects[i].SetActive(false);
            }
            for (int i = 0; i < fogLodObjects.Length; i++)
            {
                if (fogLodObjects[i] != null)
                    fogLodObjects[i].SetActive(true);
            }
        }
        else
        {
            RenderSettings.fog = false;
            PlayerPrefs.SetInt("Fog", 0);

            // Lods
            for (int i = 0; i < noFogLodObjects.Length; i++)
            {
                if (noFogLodObjects[i] != null)
                    noFogLodObjects[i].SetActive(true);
            }
            for (int i = 0; i < fogLodObjects.Length; i++)
            {
                if (fogLodObjects[i] != null)
                    fogLodObjects[i].SetActive(false);
            }
        }

        // Shadow distance follows fogEndDistance whether fog is on or off, so turning fog off
        // keeps the shadow range Start set.
        QualitySettings.shadowDistance = RenderSettings.fogEndDistance;

        if (graphicsDropdown != null)
            graphicsDropdown.value = PlayerPrefs.GetInt("GraphicsDropdown", 3);
    }
}
