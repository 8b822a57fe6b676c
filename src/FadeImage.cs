/*
 * Mirrors the static fadeIn flag into this object's Animator "State" parameter every frame, so
 * other code fades by setting the flag.
 */
using UnityEngine;

[RequireComponent(typeof(Animator))]
public class FadeImage : MonoBehaviour
{
    public static bool fadeIn;

    Animator anim;

    void Start()
    {
        anim = GetComponent<Animator>();

        fadeIn = false;
    }

    void Update()
    {
        if (fadeIn)
        {
            anim.SetBool("State", true);
        }
        else
        {
            anim.SetBool("State", false);
        }
    }
}
