/*
 * Plays an opening cutscene picked by the active scene's name. Start stores the first-person
 * player, the object tagged "Cinematic Camera", and that camera's Animator and AudioSource in
 * fields, then starts at most one of three coroutines. Each coroutine sets the Animator's "State"
 * integer, hides the player, shows the cinematic camera and starts dialogue through
 * Dialogue.instance. After fixed waits it swaps the two objects back, and two of the coroutines
 * then set an objective text. Update looks up again any of the four references that has become
 * null.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.Characters.FirstPerson;

public class CinematicManager : MonoBehaviour
{
    /// <summary>
    /// Static, so every CinematicManager shares these two and the last Start or Update to assign
    /// them wins.
    /// </summary>
    public static GameObject player, cinematicCam;
    private Animator anim;
    private AudioSource transition;

    void Start()
    {
        // Precondition: the scene must hold a FirstPersonController and an object tagged
        // "Cinematic Camera", because both lookups are dereferenced straight away.
        player = FindObjectOfType<FirstPersonController>().gameObject;
        cinematicCam = GameObject.FindGameObjectWithTag("Cinematic Camera");
        anim = cinematicCam.GetComponent<Animator>();
        transition = cinematicCam.GetComponent<AudioSource>();

        // The three checks are separate ifs, but the names differ, so at most one coroutine
        // starts; any other scene name starts none.
        if (SceneManager.GetActiveScene().name == "Act 1 Car Fix")
            StartCoroutine(WakeUp());
        if (SceneManager.GetActiveScene().name == "Act 2 The Hospital")
            StartCoroutine(WakeUpAndSeeACorpse());
        if (SceneManager.GetActiveScene().name == "Act 2 The First Symbol")
            StartCoroutine(WakeUpAndTheCorpseIsMissing());
    }

    private void Update()
    {
        if (player == null)
            player = FindObjectOfType<FirstPersonController>().gameObject;

        if (cinematicCam == null)
            cinematicCam = GameObject.FindGameObjectWithTag("Cinematic Camera");

        if (anim == null)
            anim = cinematicCam.GetComponent<Animator>();

        if (transition == null)
            transition = cinematicCam.GetComponent<AudioSource>();
    }

    // Act 1 Cinematics
    IEnumerator WakeUp()
    {
        // Each coroutine sets its own State value (0, 2 or 3); what each value plays is decided by
        // the Animator controller.
        anim.SetInteger("State", 0);
        player.SetActive(false);
        cinematicCam.SetActive(true);
        // Not yielded on, so the dialogue runs alongside the 8-second wait rather than before it.
        StartCoroutine(Dialogue.instance.DialogueText("Ough... My head... What happened?", 6));

        yield return new WaitForSeconds(8);
        
        player.SetActive(true);
        cinematicCam.SetActive(false);
    }

    // Act 2 Cinematics
    IEnumerator WakeUpAndSeeACorpse()
    {
        anim.SetInteger("State", 2);
        player.SetActive(false);
        cinematicCam.SetActive(true);
        StartCoroutine(Dialogue.instance.DialogueText("Ough... Why... Who are you?", 6));

        // Timeline: second line at 17 s, player restored at 30.5 s (17 + 13.5), third line at 31.5
        // s, objective at 39.5 s.
        yield return new WaitForSeconds(17);

        StartCoroutine(Dialogue.instance.DialogueText("AGH! Jesus... Why?", 5));

        yield return new WaitForSeconds(13.5f);

        player.SetActive(true);
        cinematicCam.SetActive(false);

        yield return new WaitForSeconds(1);

        StartCoroutine(Dialogue.instance.DialogueText("I have to get out of here... As quick as possible...", 7));

        yield return new WaitForSeconds(8);

        Objective.instance.SetObjectiveText("!!Run for the door!!");
    }

    IEnumerator WakeUpAndTheCorpseIsMissing()
    {
        // Timeline: transition sound at 7 s, player restored at 15 s, dialogue at 16 s, objective
        // "Escape" at 22 s.
        anim.SetInteger("State", 3);
        player.SetActive(false);
        cinematicCam.SetActive(true);

        StartCoroutine(Dialogue.instance.DialogueText("[...] I feel... dead...", 6));

        yield return new WaitForSeconds(7);

        // Plays the AudioSource found on the cinematic camera in Start, while the camera is still
        // active.
        transition.Play();

        yield return new WaitForSeconds(8);

        player.SetActive(true);
        cinematicCam.SetActive(false);

        yield return new WaitForSeconds(1);

        StartCoroutine(Dialogue.instance.DialogueText("Well... I guess I'm just going to try to get out of here until... eventualy... I do!", 10));

        yield return new WaitForSeconds(6);

        Objective.instance.SetObjectiveText("Escape");
    }
}
