using UnityEngine;
using System;

[Serializable]
public class movetocamera : MonoBehaviour
{
    public Transform cam;

    public virtual void Start () {}

    public virtual void Update () {
        // The camera's world position and world rotation are copied.
        gameObject.transform.position = cam.position;
        gameObject.transform.rotation = cam.rotation;
    }

    public virtual void Main () {}
}
