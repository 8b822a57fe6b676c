/*
 * Loads the saved coin count in Awake. Outside the House and Hospital scenes, Update reads it
 * again from PlayerPrefs each frame, shows it, and makes the hospital button usable only at 50
 * coins or more.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class UnlockManager : MonoBehaviour
{
    public static UnlockManager instance;

    public int coins;
    public Text coinsText;

    public Button hospitalButton;
    public GameObject hospitalPrice;

    private void Awake()
    {
        instance = this;
        coins = PlayerPrefs.GetInt("Coins", 0);
    }

    private void Update()
    {
        if (SceneManager.GetActiveScene().name == "House" || SceneManager.GetActiveScene().name == "Hospital")
            return;

        // Reread every frame, so any change made straight to the coins field is overwritten by the
        // saved value.
        coins = PlayerPrefs.GetInt("Coins", 0);

        if (coinsText != null)
            coinsText.text = "Coins: " + coins;

        if (hospitalButton != null)
        {
            // At 49 coins the button is disabled and grey with the price shown; at 50 it is
            // enabled and white with the price hidden. The button needs an Image component for the
            // color change.
            if (coins < 50)
            {
                hospitalButton.enabled = false;
                hospitalButton.GetComponent<Image>().color = Color.grey;
                if(hospitalPrice != null)
                    hospitalPrice.SetActive(true);
            }
            else
            {
                hospitalButton.enabled = true;
                hospitalButton.GetComponent<Image>().color = Color.white;
                if (hospitalPrice != null)
                    hospitalPrice.SetActive(false);
            }
        }
    }
}
