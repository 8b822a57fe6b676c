using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
[RequireComponent(typeof(Animator))]
public class Objective : MonoBehaviour
{
    public static Objective instance;

    private Text objectiveText;
    private Animator anim;

    //set a singleton
    private void Awake()
    {
        instance = this;
    }

    private void Start()
    {
        objectiveText = GetComponent<Text>();
        anim = GetComponent<Animator>();
        anim.SetBool("State", false);
    }

    //sets the "Objective: " + text to clarify goals
    public void SetObjectiveText(string text)
    {
        anim.SetBool("State", true);

        objectiveText.text = "Objective: " + text;
    }

    //unsets the "Objective: " string to nothing, so that there is no objective
    //adds a timer so that the objective string doesn't continue to appear
    public IEnumerator UnsetObjectiveText()
    {
        anim.SetBool("State", false);

        // 0.75 s gives the hide animation time to finish before the text is cleared.
        yield return new WaitForSeconds(.75F);

        objectiveText.text = "";
    }

}
