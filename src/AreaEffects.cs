/*
 * Each frame, turns on every dust effect in the GameManager list that lies within 5 units of this
 * object and turns off the rest, skipping null slots.
 */
using UnityEngine;

public class AreaEffects : MonoBehaviour
{
    private void Update()
    {
        for (int i = 0; i < GameManager.instance.dustEffects.Length; i++)
        {
            if (GameManager.instance.dustEffects[i] != null)
            {
                if (Vector3.Distance(transform.position, GameManager.instance.dustEffects[i].transform.position) <= 5)
                {
                    GameManager.instance.dustEffects[i].SetActive(true);
                }
                else
                {
                    GameManager.instance.dustEffects[i].SetActive(false);
                }
            }
        }
    }
}
