using System;
using UnityEngine;

/// <summary>
/// An item's custom model: ItemMOD loads Models/Items/&lt;Objpath&gt;.model into meshmodel.
/// </summary>
[Serializable]
public class CustomItemModel : MonoBehaviour
{
    public string Objpath = string.Empty;
    public Mesh meshmodel;
}
