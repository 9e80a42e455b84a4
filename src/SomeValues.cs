/*
 * Empty MonoBehaviour whose Unity callbacks and Main do nothing.
 */
using UnityEngine;
using System;

[Serializable]
public class SomeValues : MonoBehaviour
{
    public SomeValues() {}

    public virtual void Start () {}

    public virtual void Update () {}

    public virtual void Main () {}
}
