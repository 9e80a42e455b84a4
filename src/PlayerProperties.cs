using System;
using UnityEngine;

/// <summary>
/// The player's speeds as set on the start point, kept as strings; Movement parses them in Start.
/// </summary>
[Serializable]
public class PlayerProperties : MonoBehaviour
{
    public string walkspeed;
    public string runspeed;
    public string jumpheight;
}
