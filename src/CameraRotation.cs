/*
 * Turns the body left and right and the first child camera up and down from look input, with pitch
 * clamped to ±60 degrees.
 */
using UnityEngine;

public class CameraRotation : MonoBehaviour
{
    public float sense = 1f;

    private Inputs inputs;

    public Transform Cam;

    public float yRot;
    public float xRot;

    public float multiplier = 1f;

    void Awake()
    {
        inputs = gameObject.GetComponent<Inputs>();
        Cam = transform.GetChild(0);
    }

    // Update is called once per frame
    void Update()
    {
        // Input is scaled by 60 × deltaTime to keep turning speed steady at any frame rate.
        // multiplier is halved by OutlineToggle while aiming at a zombie.
        yRot += inputs.horizontalInp * Time.deltaTime * 60 * sense  * multiplier;
        xRot -= inputs.verticalInp * Time.deltaTime * 60 * sense * multiplier;

        if (xRot > 60)
        {
            xRot = 60;
        }
        if (xRot < -60)
        {
            xRot = -60;
        }

        // The 180-degree offset turns the body around relative to the stored yaw.
        transform.localRotation = Quaternion.Euler(0, yRot + 180, 0);
        Cam.localRotation = Quaternion.Euler(xRot, 0, 0);
    }


}
