using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ExitDoor : MonoBehaviour
{
    public float range = 3;

    private HighScore timer;

    public bool isOpen;

    /// <summary>
    /// Static so Plank can clear it; Start sets it again for each level.
    /// </summary>
    public static bool plank = true;

    private bool isTiming;

    private void Start()
    {
        timer = FindObjectOfType<HighScore>();
        plank = true;
    }

    private void Update()
    {
        if (timer == null)
        {
            timer = FindObjectOfType<HighScore>();
        }

        if (Input.GetKeyDown(KeyCode.E))
        {
            if (!isOpen)
            {
                Interact();
            }
        }
    }

    //opens exit door if you can interact with it (has key and symbols)
    public void Interact()
    {
        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, range))
        {
            if (hit.collider.CompareTag("Exit Door"))
            {
                // Needs the wardrobe key, all 3 symbols and the plank removed.
                if (Code.hasKey && Code.symbols >= 3 && ExitDoor.plank == false)
                {
                    isOpen = true;
                    hit.collider.GetComponentInParent<Animator>().SetBool("Open", true);
                    // Assumes the exit door has an Animator above it and an AudioSource on its
                    // collider.
                    hit.collider.GetComponent<AudioSource>().Play();

                    //how the player wins this game

                    StartCoroutine(Win());
                }
                else
                {
                    StartCoroutine(CanNotOpenYet());
                }
            }
        }
    }

    //cannot open exit because no key and/or no symbols
    public IEnumerator CanNotOpenYet()
    {

        if (GameManager.instance.infoText != null)
        {
            GameManager.instance.infoText.text = "I can't open the door yet";
            GameManager.instance.infoText.GetComponent<Animator>().SetBool("State", true);

            yield return new WaitForSeconds(5F);

            GameManager.instance.infoText.GetComponent<Animator>().SetBool("State", false);
            yield return new WaitForSeconds(.75F);
            GameManager.instance.infoText.text = "";
        }
    }

    //how the player wins this game
    public IEnumerator Win()
    {
        //stop the timer
        timer.isTiming = false;

        //set the active back
        if (GameManager.instance.house != null && GameManager.instance.outside != null)
        {
            GameManager.instance.house.SetActive(true);
            GameManager.instance.outside.SetActive(true);
        }

        //check whether high score for the last level is less than or greater than the current highscore/timer
        //if the high score for that level is 0, then the player has never played it, so set that as the new high score
        if (SceneManager.GetActiveScene().name == "House")
        {
            // A best time of 0 or less means no best time yet, so the run is saved as best.
            if (PlayerPrefs.GetFloat("HouseCurrentTime") < PlayerPrefs.GetFloat("HouseBestTime") && PlayerPrefs.GetFloat("HouseBestTime") > 0)
            {
                PlayerPrefs.SetFloat("HouseBestTime", timer.seconds);
            }

            if (PlayerPrefs.GetFloat("HouseBestTime") <= 0)
            {
                PlayerPrefs.SetFloat("HouseBestTime", timer.seconds);
            }

        }

        if (SceneManager.GetActiveScene().name == "Hospital")
        {
            if (PlayerPrefs.GetFloat("HospitalCurrentTime") < PlayerPrefs.GetFloat("HospitalBestTime") && PlayerPrefs.GetFloat("HospitalBestTime") > 0)
            {
                PlayerPrefs.SetFloat("HospitalBestTime", timer.seconds);
            }

            if (PlayerPrefs.GetFloat("HospitalBestTime") <= 0)
            {
                PlayerPrefs.SetFloat("HospitalBestTime", timer.seconds);
            }

        }

        //add 5 coins to the player's wallet
        UnlockManager.instance.coins += 5;
        // Coins are saved right away so a crash during the 0.75 s wait doesn't lose them.
        PlayerPrefs.SetInt("Coins", UnlockManager.instance.coins);

        yield return new WaitForSeconds(.75F);

        SceneManager.LoadScene("Win");
    }
}
