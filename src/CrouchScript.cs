/*
 * Toggles a CharacterController between its full height and half of it on each press of the
 * "Crouch" button, moving the object found as "Head" down by the crouch height on crouching and
 * back up on standing. Start must run first, because it records the standing height and derives
 * the crouch height from it.
 */
using UnityEngine;

[System.Serializable]
public class CrouchScript : MonoBehaviour 
{
    private float crouchHeight;
    private float standardHeight;
    private bool crouching;

    private CharacterController controller;
    private GameObject mainCamera;

    public virtual void Start ()
    {
        controller = (CharacterController)GetComponent(typeof(CharacterController));
        mainCamera = GameObject.Find("Head");

        standardHeight = controller.height;
        // For a standing height of 2 the crouch height is 1, so the head drops 1 unit and later
        // rises 1.
        crouchHeight = controller.height / 2;

        crouching = false;
	}
	
    public virtual void Update ()
    {
        if (Input.GetButtonDown("Crouch"))
        {
            if (crouching)
            {
                controller.height = standardHeight;
                controller.center = Vector3.zero;
                mainCamera.transform.localPosition += new Vector3(0, crouchHeight, 0);
                crouching = false;
            }
            else if (crouching == false)
            {
                crouch();
            }
        }
	}

    public virtual void crouch()
    {
        controller.height = crouchHeight;
        // This centre offset is fixed rather than derived from the height.
        controller.center = new Vector3(0, -0.5F, 0);
        mainCamera.transform.localPosition -= new Vector3(0, crouchHeight, 0);
        crouching = true;
    }
}
