using System;
using UnityEngine;

/// <summary>
/// The state of one of NightmareScript's windows: where it is, how far it has faded in, and its frame.
/// </summary>
[Serializable]
public struct NMWindowInfo
{
    public Rect rect;
    public float Alpha;
    public float UIAlpha;
    public bool Show;
    public float TimeToWait;
    public float Speed;
    public bool Skull;
    public bool AddedOverflow;
}
