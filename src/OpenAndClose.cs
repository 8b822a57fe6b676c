using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
[RequireComponent(typeof(Animator))]
public class OpenAndClose : MonoBehaviour
{
    public bool isOpen;
    private BoxCollider col;
    private Animator anim;

    private void Start()
    {
        col = GetComponent<BoxCollider>();
        anim = GetComponentInParent<Animator>();
    }

    private void Update()
    {
        //if door is opened, make it so the player and enemy can go through the door
        if (col != null && anim != null)
        {
            // Only turns the collider into a trigger; it is set back to solid by Door.Close.
            if (anim.GetBool("Open"))
            {
                col.isTrigger = true;
            }
        }
    }
}
