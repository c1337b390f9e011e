/*
 * Holds the serialized hat and trail definitions, each pairing an item with its sprite, index and
 * whether it starts locked.
 */
using UnityEngine;
#pragma warning disable 0649

[System.Serializable]
public class CustomizationItemDefinition
{
    public CustomizationItem Item;
    public Sprite Sprite;
    public int Index;
    public bool LockedOnStart = true;
}

public class CustomizationItemLibrary : SingletonBehaviour<CustomizationItemLibrary>
{
    [SerializeField]
    public CustomizationItemDefinition[] Hats, Trails;
}
