/*
 * Marks a scene object as readable and names the PaperObject shown.
 */
using UnityEngine;

public class PaperObjectHolder : MonoBehaviour
{
    public PaperObject paper;
}
