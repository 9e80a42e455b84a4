using UnityEngine;
using System;

[Serializable]
public class movingplatform : MonoBehaviour
{
    /// <summary>
    /// The object rides a "Platform"-tagged body while touching it; any other contact, or leaving
    /// that body, detaches it.
    /// </summary>
    public virtual void OnCollisionStay (Collision hit) {
        if(hit.gameObject.tag == "Platform")
        gameObject.transform.parent = hit.transform;
        else
        gameObject.transform.parent = null;
    }

    public virtual void OnCollisionExit (Collision hit) {
        if(gameObject.transform.parent == hit.transform)
        gameObject.transform.parent = null;
    }

    public virtual void Main () {}
}
