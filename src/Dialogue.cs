/*
 * Shows text on this object's Text for a given time, then clears it. The static instance is set in
 * Awake so other scripts can start this as a coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class Dialogue : MonoBehaviour
{
    public static Dialogue instance;
    private Text dialogueText;

    private void Awake()
    {
        instance = this;
        dialogueText = GetComponent<Text>();
    }

    private void Start()
    {
        dialogueText = GetComponent<Text>();
    }

    public IEnumerator DialogueText(string text, float time)
    {
        dialogueText.text = text;

        yield return new WaitForSeconds(time);

        dialogueText.text = "";
    }
}
