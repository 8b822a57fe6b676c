/*
 * Hitting an object tagged Tree fades the screen, plays the crash sound and shows "AGH!" for 2
 * seconds, then loads the next scene in build order after 5 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

[RequireComponent(typeof(AudioSource))]
public class CarCrash : MonoBehaviour
{
    AudioSource sound;

    private void Start()
    {
        sound = GetComponent<AudioSource>();
    }

    /// <summary>
    /// Because this returns IEnumerator, Unity runs it as a coroutine, which allows the wait.
    /// </summary>
    private IEnumerator OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Tree"))
        {
            FadeImage.fadeIn = true;

            sound.Play();

            StartCoroutine(Dialogue.instance.DialogueText("AGH!", 2));

            yield return new WaitForSeconds(5);

            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
