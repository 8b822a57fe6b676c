using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Code : MonoBehaviour
{

    /// <summary>
    /// Shared across the scene; Start resets them to 0/false, so each scene load begins fresh.
    /// </summary>
    public static int symbols;
    public static bool hasKey;

    public GameObject key; //aka Symbol

    public float range = 3;



    public Animator anim; //the door animator attached to the Wardrobe door gameobject

    private void Start()
    {
        if (anim != null)
        {
            anim.SetBool("Open", false);
        }

        symbols = 0;
        hasKey = false;

    }

    void Update()
    {
        // Keeps the count between 0 and 3 even if more symbols are collected.
        symbols = Mathf.Clamp(symbols, 0, 3);

        if (Input.GetKeyDown(KeyCode.E))
        {
            Interact();
        }
    }

    //if we have 3 symbols, then we have the hasKey bool to true and destroy it
    //play the animator set bool so the wardrobe can open
    public void Interact()
    {

        // Raycast from this object's facing; only a "Wardrobe" hit within range counts.
        if (Physics.Raycast(transform.position, transform.forward, out RaycastHit hit, range) && hit.collider.CompareTag("Wardrobe"))
        {
            if (symbols >= 3)
            {
                hasKey = true;
                Destroy(key);
                if (anim != null)
                {
                    anim.SetBool("Open", true);

                }
            }
            else
            {
                StartCoroutine(CanNotOpenYet());
            }
        }
    }

    //shows a message that the wardrobe can't be opened yet
    private IEnumerator CanNotOpenYet()
    {
        GameManager.instance.infoText.text = "Collect all the Symbols to open";
        GameManager.instance.infoText.GetComponent<Animator>().SetBool("State", true);

        // Shown for 5 s, then 0.75 s for the hide animation before the text clears.
        yield return new WaitForSeconds(5F);

        GameManager.instance.infoText.GetComponent<Animator>().SetBool("State", false);
        yield return new WaitForSeconds(.75F);
        GameManager.instance.infoText.text = "";
    }

}
