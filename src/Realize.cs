/*
 * Triggers the player's first story reactions by raycasting forward each frame until hasRealized
 * is set. Looking at a car on mask plays the broken-car dialogue, sets the find objective after
 * 14s, and sets the static canPickUp that PickUp waits for. In the Act 2 The First Symbol scene,
 * looking at a Symbol instead starts a short dialogue that ends in a take-a-picture objective.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class Realize : MonoBehaviour
{
    public float range = 10f;
    public LayerMask mask;

    bool hasRealized;
    public static bool canPickUp;

    private void Start()
    {
        if (SceneManager.GetActiveScene().name == "Act 2 The First Symbol")
        {
            hasRealized = false;
        }
    }
    void Update()
    {
        if (!hasRealized)
        {
            // A new coroutine is started every frame while hasRealized is false; only a frame
            // whose ray hits a car gets past the check, and it sets hasRealized before its first
            // yield, so later frames stop starting it.
            StartCoroutine(RaycastRealize());
        }

        Scene scene = SceneManager.GetActiveScene();

        RaycastHit hit;

        if (scene.name == "Act 2 The First Symbol" && Physics.Raycast(transform.position, transform.forward, out hit, range) && !hasRealized && hit.transform.CompareTag("Symbol"))
        {
            // StartCoroutine runs Act2MissingDoor up to its first yield at once, while hasRealized
            // is still false, so its own check passes; setting the flag only afterwards is what
            // allows that.
            StartCoroutine(Act2MissingDoor());
            hasRealized = true;
        }
    }

    IEnumerator RaycastRealize()
    {
        RaycastHit hit;

        if (Physics.Raycast(transform.position, transform.forward, out hit, range, mask) && !hasRealized && hit.transform.CompareTag("Car"))
        {
            StartCoroutine(Dialogue.instance.DialogueText("Crap! The car's broken... I'll try to fix it... I hope atleast... There have been several crashes here! So I think I can find what I'm looking for...", 12f));

            hasRealized = true;

            yield return new WaitForSeconds(14f);

            Objective.instance.SetObjectiveText("Find: Battery, Wheel, Fuel");

            canPickUp = true;
        }
    }

    IEnumerator Act2MissingDoor()
    {
        RaycastHit hit;

        // The same ray is cast again here, so in that frame it hits the symbol just as in Update.
        if (Physics.Raycast(transform.position, transform.forward, out hit, range) && !hasRealized && hit.transform.CompareTag("Symbol"))
        {
            hasRealized = true;
            StartCoroutine(Objective.instance.UnsetObjectiveText());
            StartCoroutine(Dialogue.instance.DialogueText("Uhh...", 2f));
            yield return new WaitForSeconds(5f);
            StartCoroutine(Dialogue.instance.DialogueText("This isn't filling me with confidence... Not that I hadn't lost it already...", 8f));
            yield return new WaitForSeconds(10f);
            StartCoroutine(Dialogue.instance.DialogueText("I think I should take a picture... Just incase!", 6f));

            Objective.instance.SetObjectiveText("Take a picture (walk close and press [E])");
        }
    }

}
