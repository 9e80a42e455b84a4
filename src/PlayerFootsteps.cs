/*
 * Does nothing when attached as a component: every method body is empty.
 */
using System;
using UnityEngine;

[Serializable]
public class PlayerFootsteps : MonoBehaviour
{
    public PlayerFootsteps()
    {
    }

    public virtual void Start()
    {
    }

    public virtual void Update()
    {
    }

    public virtual void Main()
    {
    }
}
