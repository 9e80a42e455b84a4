using System;
using UnityEngine;

/// <summary>
/// The animation state flags that Movement sets as the player moves.
/// </summary>
[Serializable]
public class UpdateMyAnimation : MonoBehaviour
{
    public bool crouch;
    public bool crawling;
    public bool idle;
    public bool run;
    public bool walkforward;
    public bool jump;
    public bool parkour;
    public bool vault;
    public bool onwall;
    public bool onwallclimbing;
    public bool onwallclimbingup;
    public bool onrope;
    public bool onropeclimbing;
}
