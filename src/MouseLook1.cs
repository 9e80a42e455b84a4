/*
 * Rotates the object from mouse movement each frame, with yaw and pitch together, yaw only or
 * pitch only. Start replaces both sensitivities with the one saved "sensitivity" preference, and
 * it freezes the physics rotation of any Rigidbody on the object.
 */
using UnityEngine;

[System.Serializable]
public class MouseLook1 : MonoBehaviour
{
    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 15F;
    public float sensitivityY = 15F;

    public float minimumX = -360F;
    public float maximumX = 360F;

    public float rotationX;

    public float minimumY = -60F;
    public float maximumY = 60F;

    public float rotationY;

    public virtual void Start ()
    {
        if (GetComponent<Rigidbody>()) GetComponent<Rigidbody>().freezeRotation = true;
        // One saved value drives both axes; with no saved key each axis keeps its default.
        sensitivityX = PlayerPrefs.GetFloat("sensitivity", sensitivityX);
        sensitivityY = PlayerPrefs.GetFloat("sensitivity", sensitivityY);
    }

    public virtual void Update ()
    {
        // While time scale is 0 the mouse has no effect.
        if (Time.timeScale != 0)
        {
            if (axes == RotationAxes.MouseXAndY)
            {
                rotationX += Input.GetAxis("Mouse X") * sensitivityX;
                // Yaw is clamped rather than wrapped, so 350 plus a 20-degree move stops at 360.
                rotationX = Mathf.Clamp(rotationX, minimumX, maximumX);

                rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
                rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

                // Pitch is negated because a negative X rotation tilts upward in Unity.
                transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
            }
            else if (axes == RotationAxes.MouseX)
            {
                // This mode turns incrementally and ignores rotationX and the X limits.
                transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
            }
            else
            {
                rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
                rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);

                // Keeps the current yaw and sets only the pitch.
                transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, 0);
            }
        }
    }
}
