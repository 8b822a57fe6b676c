using UnityEngine;

public class FlashlightRotation : MonoBehaviour
{
    public Transform cam;

    public float smoothness = 3.5f;

    private void Update()
    {
        //set's the gameobject's rotation equal to the camera rotation with the help of Quaternions
        //Quaternion.Slerp allows the rotation to be smoothed
        Quaternion targetRotation = Quaternion.Slerp(transform.rotation, cam.rotation, smoothness * Time.deltaTime);

        transform.rotation = targetRotation;
    }
}
