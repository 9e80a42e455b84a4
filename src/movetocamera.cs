using UnityEngine;
using System;

[Serializable]
public class movetocamera : MonoBehaviour
{
    public Transform cam;

    public virtual void Start () {}

    public virtual void Update () {
        // The camera's world position is copied, but only its local rotation.
        gameObject.transform.position = cam.position;
        gameObject.transform.localRotation = cam.localRotation;
    }

    public virtual void Main () {}
}
