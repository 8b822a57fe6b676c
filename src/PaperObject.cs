/*
 * Asset holding the sprite that ReadPaper puts on its image.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "Paper")]
public class PaperObject : ScriptableObject
{
    public Sprite sprite;
}
